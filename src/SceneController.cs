/*
 * Offers two public methods, each of which replaces the current scene with a fixed scene loaded by
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour {

	public void Scene2F(){
		SceneManager.LoadScene ("2F02");
	}
    public void Scene1F() {
        SceneManager.LoadScene("1F");
    }
}
