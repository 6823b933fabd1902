using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	public float duration = 0.5f;
	public float magnitude = 0.1f;

	void Shake02()
	{
		StartCoroutine ("Shake");
	}

	IEnumerator Shake()
	{
		// Small random offsets each frame, then the camera goes back where it was.
		var origin = transform.position;
		for (var t = 0f; t < duration; t += Time.deltaTime) {
			transform.position = origin + new Vector3 (Random.Range (-magnitude, magnitude), Random.Range (-magnitude, magnitude), 0);
			yield return null;
		}
		transform.position = origin;
	}
}
