/*
 * Each time this component is enabled, waits one second, moves the assigned object to a fixed
 * position, then invokes the configured event.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class Warp1F : MonoBehaviour {
	public GameObject obj;
	public UnityEvent ev;
	
	void OnEnable(){
		StartCoroutine ("WarpDelay");
	}

	IEnumerator WarpDelay(){
		yield return new WaitForSeconds (1f);
		obj.transform.position = new Vector3 (-4.64f, 1.14f, -2.55f);
        ev.Invoke ();
	}
}
