/*
 * Invokes onCollideEnter when a physical collision begins with an object whose tag equals
 * player_tag.
 */
using UnityEngine;
using UnityEngine.Events;

public class Simple_Collide_Trigger : MonoBehaviour
{
    public string player_tag = "Player";

    public UnityEvent onCollideEnter;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == player_tag)
        {
            onCollideEnter.Invoke();
        }
    }

}
