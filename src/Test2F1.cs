/*
 * Sets the assigned object to one fixed position every frame, overriding any movement made earlier
 * in that frame.
 */
using UnityEngine;

public class Test2F1 : MonoBehaviour {
	public GameObject obj;

	void Update () {
			obj.transform.position = new Vector3 (-8.13f, 4.386f, -0.91f);
	}
}
