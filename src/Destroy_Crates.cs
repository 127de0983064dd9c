/*
 * Destroys any object tagged Crate or Obstruction that enters this trigger.
 */
using UnityEngine;

public class Destroy_Crates : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Crate") || col.CompareTag("Obstruction"))
        {
            Destroy(col.gameObject);
        }
    }
}
