using UnityEngine;

/// <summary>
/// Vehicle seat. A tagged player pressing normal attack inside the trigger enters the vehicle
/// state and is held at driver_point. Pressing again after grace_period puts them at exit_point.
/// </summary>
public class driver_seat : MonoBehaviour
{
    public string collide_tag = "Player";
    public bool active;

    public Collider col;

    public float grace_period = 0.5f;

    public float counter;

    public int keys_required;
    public bool unlocked;

    isometric_player ip;

    public Transform driver_point;
    public Transform exit_point;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unlocking is one-way: once keys_required reaches 0 or below, unlocked stays true.
        if(keys_required <= 0)
        {
            unlocked = true;
        }
    }

    /// <summary>
    /// This runs in LateUpdate so the player is pinned to the seat after other scripts have moved
    /// them this frame.
    /// </summary>
    private void LateUpdate()
    {
         


        if(unlocked == true)
        {
            if (active == true)
            {
                //we change the state of the collider active to false, so that it doesnt interact w/ the inside of the car
                col.enabled = false;

                //same thing w/ the player
                ip.col.enabled = false;
                // The player is hidden and made kinematic so that physics doesn't push them out of
                // the car body.
                ip.rend.enabled = false;
                ip.rb.isKinematic = true;

                //we change the player's position and rotation to where we need it
                ip.gameObject.transform.position = driver_point.position;
                ip.gameObject.transform.rotation = transform.rotation;

                //grace period
                counter += Time.deltaTime;
                // The counter is capped at grace_period. Without the grace period, the same press
                // that enters the seat would also make the player leave it.
                if(counter >= grace_period)
                {
                    counter = grace_period;
                }

                //if the player make the input to leave the seat, active will close, while the collider will be reenabled
                if (ip.normal_attack == true && counter >= grace_period)
                {
                    ip.col.enabled = true;
                    ip.rend.enabled = true;
                    ip.rb.isKinematic = false;
                    ip.rb.velocity = Vector3.zero;

                    //the player exit point (likely to be the new position w/ some change)
                    ip.gameObject.transform.position = exit_point.position;

                    //reset the player's state in case the user wants to re-enter the seat
                    ip.state = (int)isometric_player.player_states.grounded;
                    active = false;
                    counter = 0;
                }

            }
            else
            {
                col.enabled = true;
            }
        }
       
    }

    private void OnTriggerStay(Collider col)
    {
        if(unlocked == true)
        {
            if (col.gameObject.tag == collide_tag)
            {
                ip = col.gameObject.GetComponent<isometric_player>();

                if (ip.normal_attack == true)
                {
                    // Entry happens only when the player is not already in the vehicle state and the
                    // seat is empty.
                    if (ip.state != (int)isometric_player.player_states.vehicle && active == false)
                    {
                        ip.state = (int)isometric_player.player_states.vehicle;
                        active = true;
                    }
                }
            }

        }
       
    }

    /// <summary>
    /// Each call uses up one required key. The seat unlocks at 0 or below.
    /// </summary>
    public void decrement_key_amount()
    {
        keys_required -= 1;
    }
}
