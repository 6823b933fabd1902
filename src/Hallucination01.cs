/*
 * On contact with a LookCol collider, plays a voice clip and arms the second voice trigger.
 */
using UnityEngine;

public class Hallucination01 : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "LookCol")
        {
            Debug.Log("Ojivoice");
            GameObject.Find("SEOldMan").SendMessage("PlayOjisan01");
            GameObject.Find("Tri_SEOjisan02").SendMessage("Hallucination02Active");
            // Turning the collider off makes this fire only once.
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }    
}
