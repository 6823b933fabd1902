/*
 * Before each camera renders it, turns the object about the vertical axis to match that camera's
 * heading, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof(Renderer))]
public class LookAt : MonoBehaviour
{
    void OnWillRenderObject()
    {
        var cameraForward = Camera.current.transform.forward;
        // Atan2(x, z) gives the yaw; forward (1, 0, 0) gives 90 degrees.
        var rotation = Mathf.Atan2(cameraForward.x, cameraForward.z) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(0, rotation, 0);
    }
}
