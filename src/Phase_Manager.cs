/*
 * Holds an Enemies array for the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class Phase_Manager : MonoBehaviour
{
    public GameObject[] Enemies;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
