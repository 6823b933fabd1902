/*
 * Plays a random clip from one of two arrays at this object's position, each time through a
 * temporary one-shot source; Awake only presets the attached AudioSource's clip, which these plays
 * do not use.
 */
using UnityEngine;

public class SEOjisan : MonoBehaviour {
	private AudioSource audioSource;
	public AudioClip[] Ojisan01;
	public AudioClip[] Ojisan02;
	public AudioClip audioClip;

	void Awake(){
		audioSource = this.gameObject.GetComponent<AudioSource> ();
		audioSource.clip = audioClip;
	}

	void PlayOjisan01()
	{
		// The integer Range excludes its maximum, so i runs from 0 to Length-1.
		int i = UnityEngine.Random.Range (0, Ojisan01.Length);
		AudioSource.PlayClipAtPoint (Ojisan01 [i], transform.position);
	}

	void PlayOjisan02()
	{
		int i = UnityEngine.Random.Range (0, Ojisan02.Length);
		AudioSource.PlayClipAtPoint (Ojisan02 [i], transform.position);
	}
}
