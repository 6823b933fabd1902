/*
 * On every enable, waits one second, then moves the assigned object to a fixed position and
 * invokes the configured event.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class Warp2F : MonoBehaviour {
	public GameObject obj;
	public UnityEvent ev;
	
	void OnEnable(){
		StartCoroutine ("WarpDelay");
	}

	IEnumerator WarpDelay(){
		yield return new WaitForSeconds (1f);
		obj.transform.position = new Vector3 (-4.7f, 4.45f, 1f);
        ev.Invoke();
	}
}
