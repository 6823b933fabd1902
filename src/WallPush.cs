/*
 * When a collider tagged LookCol enters this trigger, enables the Animator, sets its WallPush
 * trigger, and sends shake and sound messages to objects found by name.
 */
using UnityEngine;

public class WallPush : MonoBehaviour {

	Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator> ();
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "LookCol") {
			GetComponent<Animator> ().enabled = true;
			anim.SetTrigger ("WallPush");
			Debug.Log ("WallPush");
			GameObject.Find ("Main Camera").SendMessage ("Shake02");
			GameObject.Find ("SE").SendMessage ("PlayWoosh_005");

		}
	}
}
