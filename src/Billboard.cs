using UnityEngine;

public class Billboard : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Camera.main must exist; without a MainCamera-tagged camera this throws every frame.
		var camera = Camera.main;
		transform.LookAt(transform.position + camera.transform.rotation * Vector3.back, camera.transform.rotation * Vector3.up * 270);
		transform.Rotate(90, 0, 0);
	}
}
