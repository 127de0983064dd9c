using UnityEngine;

/// <summary>
/// Shared hitbox for players and enemies. It matches targets by tag, then lowers health, sets the
/// damaged state and pushes the target's rigidbody.
/// </summary>
public class Attack_box : MonoBehaviour
{
    //this script controls the attack hitboxes of all enemies and players, by detecting collisions and causing damage and sending force

    public enum player_states
    {
        /// <summary>
        /// The order of these names must match the state numbers on isometric_player, because the
        /// code compares them as ints. Here damaged is 4 and vehicle is 6; dead, 7, has no name in
        /// this list, so the code reads it from isometric_player.
        /// </summary>
        grounded,
        in_air,
        attacking,
        evading,
        damaged,
        recovery,
        vehicle,
    }

    //references
    //references for the script on the parent character
    public isometric_player character_ip;

    //for very specific cases (force direction is straight away from hb by default)
    public Vector3 force_direction;

    //affects both player and enemy
    public float force_speed;

    //reference for the player it collided with
    public isometric_player ip;

    //if this is one, then no reference to a parent script is needed, as this is not a child hitbox
    public bool static_object;

    //if true, your force is away from the parent
    //if false, your force is towards the parent
    public bool static_away;

    //if true, force goes in the direction the hitbox is facing
    //if false, force goes in the direction relative to the parent character and whatnot
    public bool direction_based;

    //this toggles the boxes activity based on if the parent is damaged
    public bool off_on_damaged;

    //destroys the hitbox object on enter trigger. Used for projectiles
    public bool delete_on_contact;

    //collider workaround
    public Collider col;

    /// <summary>
    /// Empty tags are ignored when matching. Start replaces an empty damage_tag with "Player", so a
    /// hitbox with no tags set hits only the player.
    /// </summary>
    public string damage_tag = "";
    public string alt_damage_tag = "";
    public string extra_damage_tag = "";

    public bool enter_damaged = true;
    public int damage;

    public Transform kb_ref;

    public bool effect_on_contact;

    public GameObject effect;

    public bool change_direction;

    //Stop thingy
    public bool hitstop;
    /// <summary>
    /// The freeze length in seconds passed to Hit_Stop when hitstop is on.
    /// </summary>
    public float hitstop_amount = 0.1f;

    public bool screenshake;
    public float screenshake_amount = 0.5f;

    /// <summary>
    /// The name of the animator trigger fired on the target when it is hit, so it must exist on
    /// that target's animator.
    /// </summary>
    public string attack_react_type = "Damaged";

    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();

        //default setting, if not change, is to only hit objects w/ the "Player" tag
        if (damage_tag == "")
        {
            damage_tag = "Player";
        }

        if (static_object == false)
        {
            // A non-static hitbox must be a direct child of an object that has isometric_player,
            // or Update will fail on character_ip.
            character_ip = transform.parent.gameObject.GetComponent<isometric_player>();
        }
        else
        {
            // A static hitbox has no parent character, so it can't follow the parent's damaged
            // state.
            off_on_damaged = false;
        }

        //if no kb_ref, then the object's reference gets changed into the hitbox's own transform
        if (kb_ref == null)
        {
            kb_ref = this.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(static_object == false)
        {
            // The dead state switches the hitbox off, and nothing here switches it back on.
            if(character_ip.state == (int)isometric_player.player_states.dead)
            {
                col.enabled = false;
            }
        }

        if(off_on_damaged == true)
        {
            // When off_on_damaged is set, the box is also off while the owner is damaged; it
            // stays off while the owner is dead.
            if(character_ip.state == (int)player_states.damaged || character_ip.state == (int)isometric_player.player_states.dead)
            {
                col.enabled = false;
            }
            else
            {
                col.enabled = true;
            }
        }
    }

    //actual hurtbox detect code
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == damage_tag ||
            col.gameObject.tag == alt_damage_tag ||
            col.gameObject.tag == extra_damage_tag)
        {
            // Every tagged target must carry isometric_player, because its methods are called on
            // it straight away.
            ip = col.GetComponent<isometric_player>();

            //detect to see if the other object is invincible, in which case, no knockback
            if (!ip.get_invincible())
            {
                //if the object that enters the trigger is not the player, apply force
                if(col.gameObject.tag != "Player")
                {
                    apply_direction_damage(col);
                }
            }

            //if toggled, delete the object on collision
            if (delete_on_contact)
            {
                // This destroys only this component, not the object. The projectile object itself
                // is removed in OnTriggerStay.
                Destroy(this);
            }

        }
        else if (col.gameObject.tag == "Projectile") //else if the the object that comes in contact is a projectile you can hit
        {
            //reflect the projectile back
            Rigidbody proj = col.gameObject.GetComponent<Rigidbody>();

            // An untagged projectile that touches the box has its velocity reversed and flies
            // back.
            proj.velocity = -proj.velocity;
        }
    }

    //damage is applied while the target stays in the hitbox and isn't already damaged
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == damage_tag ||
            col.gameObject.tag == alt_damage_tag ||
            col.gameObject.tag == extra_damage_tag)
        {
            ip = col.GetComponent<isometric_player>();

            // Requiring a state other than damaged stops a target that stays in the box from
            // taking damage every physics step.
            if (!ip.get_invincible() && ip.state != (int)player_states.damaged)
            {
                apply_direction_damage(col);
            }

            //delete the hitbox if set to do so
            if (delete_on_contact)
            {
                if(effect_on_contact == true)
                {
                    Instantiate(effect, transform.position, transform.rotation);
                }
                // The effect is spawned only here, so it plays on the stay path and not on the
                // enter path.
                Destroy(this.gameObject);
            }

        }
    }

    //applies force to a player or an enemy depending on the setting
    void apply_direction_damage(Collider col)
    {
        //hitstop
        if(hitstop == true)
        {
            // This needs a Hit_Stop object in the scene, and it is searched for on every hit.
            FindObjectOfType<Hit_Stop>().Stop(hitstop_amount);
        }

        //screenshake
        if(screenshake)
        {
            ScreenShake.instance.StartShake(screenshake_amount, screenshake_amount);
        }

        //Audio
        if(Audio_Manager.instance.is_playing("Damaged") == false)
        {
            // The hit sound is only started when it is not already playing, so hits that land
            // together don't overlap the sound.
            Audio_Manager.instance.stop("Damaged");
            Audio_Manager.instance.play("Damaged");
        }

        Vector3 new_dir;

        // Health can go below zero, because nothing here clamps it.
        ip.health -= damage;
        ip.state = (int)player_states.damaged;
        ip.anim.SetTrigger(attack_react_type);
        // Resetting the counter starts the target's invincibility window again from zero.
        ip.invincible_counter = 0;
        ip.rb.velocity = Vector2.zero;

        //this needs to be set on attacking this way, instead of anything inside the trigger function, since the camera and visual model
        //fix itself is independent from any physics based stuff
        if(change_direction)
        {
            // The direction points from the target toward kb_ref, and y is cleared after
            // normalizing, so on a slope the vector can be shorter than 1.
            new_dir = kb_ref.position - col.gameObject.transform.position; //needs something to find the direction the player is opposite to facing
            new_dir.Normalize();
            new_dir.y = 0;
            ip.AI_Rotation(new_dir);
        }
        
        //find the direction from the opposite position
        if (static_object)
        {
            if (direction_based)
            {
                // direction_based pushes along the hitbox's forward axis, whatever the target's
                // position.
                ip.rb.AddForce(transform.forward * force_speed);
            }
            else
            {
                // With a static hitbox, knockback points away from kb_ref. If kb_ref is not set,
                // it is the hitbox itself.
                new_dir = kb_ref.position - col.gameObject.transform.position;
                new_dir.Normalize();
                new_dir.y = 0;

                Debug.DrawLine(kb_ref.position, -new_dir * 1000, Color.yellow, 20.5f);

                ip.rb.AddForce(-new_dir * force_speed);
            }
        }
        else
        {
            if (direction_based)
            {
                // A child hitbox pushes along the parent character's facing.
                ip.rb.AddForce(character_ip.gameObject.transform.forward * force_speed);
            }
            else
            {
                // With a child hitbox, knockback points away from the parent character, not from
                // the hitbox.
                new_dir = character_ip.gameObject.transform.position - col.gameObject.transform.position;
                new_dir.Normalize();
                new_dir.y = 0;

                Debug.DrawLine(kb_ref.position, -new_dir * 1000, Color.yellow, 20.5f);

                ip.rb.AddForce(-new_dir * force_speed);
            }
        }
    }

    //force direction is based how its hit
    public void change_force_direction(Vector3 vec)
    {
        // force_direction is stored but not read in this class.
        force_direction = vec;
    }

    //scales speed or kb0 based on how the hitbox is defined
    public void change_force_speed(float speed)
    {
        force_speed = speed;
    }
}
