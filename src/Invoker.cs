/*
 * Fires its inspector-configured event once, when this object awakens.
 */
using UnityEngine;
using UnityEngine.Events;

public class Invoker : MonoBehaviour
{
    
    public UnityEvent ev;

    void Awake()
    {
        ev.Invoke();
    }
}
