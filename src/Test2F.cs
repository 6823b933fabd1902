/*
 * While Space, K or J is held, sets the assigned object to that key's fixed position every frame.
 * If several keys are held, the last check wins, so J wins.
 */
using UnityEngine;

public class Test2F : MonoBehaviour {
	public GameObject obj;

	void Update () {
		if (Input.GetKey(KeyCode.Space))
		{
			obj.transform.position = new Vector3 (-11f, 0.95f, -4f);
		}
		if (Input.GetKey(KeyCode.K))
		{
			obj.transform.position = new Vector3 (-8.2f, 0.95f, 2f);
		}
		if (Input.GetKey(KeyCode.J))
		{
			obj.transform.position = new Vector3 (-8.13f, 4.386f, -0.91f);
		}
	}
}
