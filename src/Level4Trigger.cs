using UnityEngine;
using UnityEngine.Events;

public class Level4Trigger : MonoBehaviour
{
    private string playertag = "Player";

    
    public GameObject win_menu;
    public GameObject normal_menu;

    public UnityEvent onTriggerEnter;


    /// <summary>
    /// Only the player tag swaps the menus; the onTriggerEnter event is never invoked here.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == playertag)
        {
            normal_menu.SetActive(false);
            win_menu.SetActive(true);
        }
    }
}
