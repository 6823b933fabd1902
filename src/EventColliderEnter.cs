/*
 * When a collider tagged as the chosen ColliderTag enters this trigger, fires the event and
 * records the entry in Store by object name.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventColliderEnter : MonoBehaviour
{
    public UnityEvent collideEvent;
    public ColliderTag target;

    void OnTriggerEnter(Collider col)
    {
        try
        {
            // Parsing ignores case; a tag that is not a ColliderTag member throws and is only
            // logged below.
            var col_Tag = (ColliderTag)Enum.Parse(typeof(ColliderTag), col.gameObject.tag, true);

            if (col_Tag == target)
            {
                this.collideEvent.Invoke();
                Store.addEnterEvent(this.gameObject.name);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Excpetion: " + e);
        }
    }   

}
