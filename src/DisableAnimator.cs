/*
 * Disables this object's Animator a given number of seconds after WaitAndDisable is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableAnimator : MonoBehaviour
{
    private Animator anim;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void WaitAndDisable(float time)
    {
        StartCoroutine("Disable", time);
    }
    /// <summary>
    /// Waits in scaled game time, then stops the Animator so the current pose stays.
    /// </summary>
    IEnumerator Disable(float time)
    {
        yield return new WaitForSeconds(time);
        anim.enabled = false;
    }
}
