/*
 * Destroys the whole GameObject this sits on, after an optional delay in seconds.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

    public void Destroy( float wait = 0 ) {
        GameObject.Destroy(this.gameObject, wait);
    }
}
