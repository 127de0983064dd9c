/*
 * Invokes onTriggerEnter when an object tagged player_tag enters this trigger collider; other tags
 * are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class Simple_Trigger : MonoBehaviour
{
    public string player_tag = "Player";

    public UnityEvent onTriggerEnter;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == player_tag)
        {
            onTriggerEnter.Invoke();
        }
    }

}
