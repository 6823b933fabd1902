using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleSelector : MonoBehaviour {
	// Use this for initialization
	void Start () {
		//Android版はiOSを非表示、Androidを表示
		// A missing child makes FindChild return null, and this line then throws.
		transform.FindChild ("iOS").gameObject.SetActive (false);
		transform.FindChild ("Android").gameObject.SetActive (true);
	}
}
