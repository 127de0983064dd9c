using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Menu page. Without animation each action runs at once; with animation it only sets a trigger,
/// and the matching public method carries out the action.
/// </summary>
public class Menu_Object : MonoBehaviour
{
    private GameObject next_menu;
    public GameObject prev_menu;
    public bool active = true;
    public bool stop_dialogue = true;
    public bool animation;
    public bool pause;

    private Animator anim;

    public UnityEvent u_event;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Time is reset to normal speed whenever a menu starts, so a paused timeScale does not
        // carry into a new scene.
        Time.timeScale = 1;
    }

    void LateUpdate()
    {
        // A pause menu freezes time while prev_menu is hidden, checked every frame; anim_end
        // restores it. prev_menu must be assigned whenever pause is set.
        if (pause)
        {
            if (!prev_menu.activeSelf)
            {
                Time.timeScale = 0;
            }
        }

        anim.SetBool("Active", active);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts only while active, so set_active_false can block it during transitions.
            if (active)
            {
                if (!animation)
                {
                    anim_end();
                }
                else
                {
                    anim.ResetTrigger("Previous_Menu");
                    anim.SetTrigger("Previous_Menu");
                }
            }
        }  
    }


    // used to go to the previous menu. 
    public void previous_menu()
    {
        if (!animation)
        {
            anim_end();
        }
        else
        {
            anim.ResetTrigger("Previous_Menu");
            anim.SetTrigger("Previous_Menu");
        }
    }

    // set the next menu up with selected gameObject
    public void next_menu_trigger(GameObject obj)
    {
        // Stored for anim_end_next, which shows it after the animation or at once.
        next_menu = obj;

        if (!animation)
        {
            anim_end_next();
        }
        else
        {
            anim.ResetTrigger("Next_Menu");
            anim.SetTrigger("Next_Menu");
        }
    }

    public void anim_end()
    {
        if (pause)
        {
            Time.timeScale = 1;
        }

        prev_menu.SetActive(true);
        gameObject.SetActive(false);
    }

    public void anim_end_next()
    {
        next_menu.SetActive(true);
        gameObject.SetActive(false);
    }

    // set to active class to true
    public void set_active_true()
    {
        active = true;
    }

    // set to active class to false
    public void set_active_false()
    {
        active = false;
    }

    // if u need to invoke an event when button is cliced
    public void event_trigger()
    {
        if (!animation)
        {
            u_event.Invoke();
        }
        else
        {
            anim.ResetTrigger("Invoke_Event");
            anim.SetTrigger("Invoke_Event");
        }
    }

    public void invoke_event()
    {
        u_event.Invoke();
    }
}
