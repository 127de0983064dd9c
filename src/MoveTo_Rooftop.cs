/*
 * Loads the lvl5_part2 scene by name when a collider tagged Car, Player or PlayerVehicle enters
 * this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MoveTo_Rooftop : MonoBehaviour 
{
    void Start()
    {
        GameObject arrow = GameObject.FindWithTag("Arrow");
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Car") || col.CompareTag("Player") || col.CompareTag("PlayerVehicle"))
        {
            SceneManager.LoadScene("lvl5_part2");
        }
    }
    }
