/*
 * Spawns the first listed enemy in Start. Then, while active, it spawns the rest one by one every
 * spwan_speed seconds at this transform. After the last one it rewinds and stays idle until
 * set_active is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public List<GameObject> enemies = new List<GameObject>();
    public bool active;
    public int list_index;
    public float spwan_speed;
    public float counter;

    // Start is called before the first frame update
    void Start()
    {
        // Start needs at least one entry in enemies.
        Instantiate(enemies[list_index], transform.position, transform.rotation);
        list_index++;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            if (counter >= spwan_speed && list_index < enemies.Count)
            {
                Instantiate(enemies[list_index], transform.position, transform.rotation);
                counter = 0;
                list_index ++;
            }

            counter += Time.deltaTime;

            // Rewinding to 0 means the next activation spawns the whole list from the first entry,
            // including the one Start already spawned.
            if (list_index >= enemies.Count)
            {
                list_index = 0;
                counter = 0;
                active = false;
            }
        }
    }

    public void set_active()
    {
        active = true;
    }
}
