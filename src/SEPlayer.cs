/*
 * Plays the assigned Woosh_005 clip once at this object's current position.
 */
using UnityEngine;

public class SEPlayer : MonoBehaviour {
	public AudioClip Woosh_005;

	void PlayWoosh_005()
	{
		AudioSource.PlayClipAtPoint (Woosh_005, transform.position);
	}
}
