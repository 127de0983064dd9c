/*
 * Watches a trigger volume for objects whose tag is in tag_list. Once one stays inside, it fades
 * the screen for transition_time seconds, then either reloads the scene at room_index or moves
 * that object to respawn_point, and clears the fade. Objects tagged Enemy that stay inside are
 * destroyed at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Kill_Box : MonoBehaviour
{
    private bool active;
    public bool restart_level;
    public List<string> tag_list = new List<string>();

    public GameObject player;
    public GameObject respawn_point;
    public float transition_time = 0.5f;
    private float counter;
    public int room_index;

    void Start()
    {
        counter = transition_time;

        // With no respawn point the level is reloaded instead, so the respawn branch in Update
        // never reads a null point.
        if (respawn_point == null)
        {
            restart_level = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            FindObjectOfType<fade_to_black>().fade = true;

            counter -= Time.deltaTime;

            // With transition_time 0.5 at 60 fps, about 30 frames pass before the reset. The
            // counter is refilled afterwards so the next trigger waits the full time again.
            if (counter <= 0)
            {
                if (restart_level)
                {
                    SceneManager.LoadScene(room_index);
                }
                else
                {
                    player.transform.position = respawn_point.transform.position;
                }

                FindObjectOfType<fade_to_black>().fade = false;
                active = false;
                counter = transition_time;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (in_tags(other.gameObject.tag))
        {
            active = true;
            // Every tagged object inside sets this, so with several of them only the last one
            // reported is moved.
            player = other.gameObject;
        }

        if (other.gameObject.tag == "Enemy")
        {
            Destroy(other.gameObject);
        }
    }

    private bool in_tags(string tag)
    {
        for (int i = 0; i < tag_list.Count; i ++)
        {
            if (tag == tag_list[i])
            {
                return true;
            }
        }
        return false;}
}
