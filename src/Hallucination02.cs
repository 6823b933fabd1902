/*
 * Second voice trigger: once armed, the first LookCol contact plays another clip, then switches
 * its collider off.
 */
using UnityEngine;

public class Hallucination02 : MonoBehaviour {

    /// <summary>
    /// Reached by name through SendMessage, so keep the name in sync.
    /// </summary>
    void Hallucination02Active() {
        this.gameObject.GetComponent<CapsuleCollider>().enabled = true;
    }

    void OnTriggerEnter(Collider col) 
    {
        if(col.gameObject.tag == "LookCol") {
            Debug.Log("Ojivoice");
            GameObject.Find("SEOldMan").SendMessage("PlayOjisan02");
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }
}
