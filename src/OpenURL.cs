/*
 * Opens one fixed web page in the system browser when the component starts.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

void Start () {
		Application.OpenURL ("http://bbs.studio.example/haioku/");
	}
}
