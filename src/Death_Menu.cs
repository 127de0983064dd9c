using UnityEngine;

/// <summary>
/// Swaps the normal menu for the death menu when ip reaches the dead state. Nothing here switches
/// it back.
/// </summary>
public class Death_Menu : MonoBehaviour
{
    public GameObject death_menu;
    public GameObject normal_menu;
    public isometric_player ip;

    // Start is called before the first frame update
    void Start()
    {
        death_menu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(ip.state == (int)isometric_player.player_states.dead)
        {
            normal_menu.SetActive(false);
            death_menu.SetActive(true);
        }
    }
}
