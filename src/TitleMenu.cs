/*
 * Delays three actions by starting a coroutine by name: loading the main scene, quitting, or
 * loading the title scene. Each waits two or three seconds of scaled time first, and repeated
 * calls start separate timers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TitleMenu : MonoBehaviour {
	public void toMainScene()
	{
		StartCoroutine ("waitStart");
	}

	IEnumerator waitStart()
	{
		yield return new WaitForSeconds (2f);
		SceneManager.LoadScene("Main");
	}

	public void Exit()
	{
		StartCoroutine ("waitExit");
	}

	IEnumerator waitExit()
	{
		yield return new WaitForSeconds (2f);
		Application.Quit ();
	}

	public void toTitle()
	{
		StartCoroutine ("waitTitle");
	}

	IEnumerator waitTitle()
	{
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene("Title");
	}

}
