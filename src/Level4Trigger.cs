using UnityEngine;
using UnityEngine.Events;

public class Level4Trigger : MonoBehaviour
{
    private string playertag = "Player";

    
    public GameObject win_menu;
    public GameObject normal_menu;

    public UnityEvent onTriggerEnter;


    /// <summary>
    /// Only the player tag swaps the menus and invokes the onTriggerEnter event.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == playertag)
        {
            normal_menu.SetActive(false);
            win_menu.SetActive(true);
            onTriggerEnter.Invoke();
        }
    }
}
