/*
 * Drives a character as a state machine held in the integer state, whose values follow
 * player_states. Each FixedUpdate reads input unless AI_control is set, marks the character dead
 * at zero health, checks ground contact, ticks invincibility, feeds the Animator, optionally
 * drives audio, and then runs the handler for the current state. That handler moves the Rigidbody
 * and may switch state. Animation events call the public methods further down to change state,
 * toggle the weapon, open combo input windows and extend charge attacks.
 */
using UnityEngine;

public class isometric_player : MonoBehaviour
{
    public bool is_player;
    /// <summary>
    /// Set in Start by each instance that has is_player ticked; if several do, the last one to run
    /// Start is kept.
    /// </summary>
    public static isometric_player player;

    // Player States
    public int state;
    /// <summary>
    /// state is compared against casts of these values and sent to the Animator as the State
    /// integer, so grounded is 0 and dead is 7. Reordering them changes what the Animator receives.
    /// </summary>
    public enum player_states { grounded, in_air, attacking, evading, damaged, recovery, vehicle, dead };
    
    // player_specs
    public int health = 10;
    /// <summary>
    /// The grounded and in-air handlers switch weapon.active while normal attack is held, and
    /// melee_weapon gates the normal attack trigger in animator_info.
    /// </summary>
    public Weapon weapon;

    // player actions
    public float move_speed = 10;
    public float movement_smoothing = 5;
    public float turnSmoothing = 5;

    /// <summary>
    /// Smoothed movement axes in the range -1 to 1. When AI_control is set, an outside script
    /// writes h_input and v_input directly.
    /// </summary>
    public float h_input;
    private float h_input_raw;
    /// <summary>
    /// Right-stick axes that turn the character when mouse_control is off, and also during attacks
    /// and evades.
    /// </summary>
    public float x_axis;
    public float y_axis;
    public float v_input;
    private float v_input_raw;

    // Jumping
    public bool jump;
    private bool jump_held;
    public float jump_power = 10;
    /// <summary>
    /// Counts jumps used in the air. It is reset to 0 on every grounded step and compared against
    /// air_jumps.
    /// </summary>
    private int num_jumps = 0;
    public int air_jumps = 1;
    /// <summary>
    /// Time left during which holding jump keeps pushing upward. It is refilled to jumpTime on
    /// every grounded step and on each air jump.
    /// </summary>
    private float jumpTimeCounter;
    public float jumpTime;
    private bool isJumping;

    // Attacking
    public enum attacks { no_attack = -1, normal, strong};
    /// <summary>
    /// State to return to when an attack ends. It is assigned only when an AI attack starts in
    /// grounded_state, and is sent to the Animator as Previous State.
    /// </summary>
    private int previous_state = 0;

    

    // isGrounded
    public bool is_grounded;
    /// <summary>
    /// Centre of the ground sphere in check_states; grounded_radius is its radius and ground_layers
    /// are the layers that count as ground.
    /// </summary>
    public Transform feet_position;
    public LayerMask ground_layers;
    public float grounded_radius = 0.3f;

    public float default_gravity = 1;

    // components
    public Rigidbody rb;
    public Collider col;
    public Animator anim;
    public Renderer rend;
    /// <summary>
    /// Main camera object taken in Start. Player movement uses its forward and right axes,
    /// flattened to the ground.
    /// </summary>
    private GameObject cam;

    // controls
    public bool AI_control;
    /// <summary>
    /// When set, FixedUpdate skips input and the state machine and only handles zero health.
    /// </summary>
    public bool static_object;
    /// <summary>
    /// Enables audio_info, which calls Audio_Manager.instance on every physics step.
    /// </summary>
    public bool audio;

    public bool normal_attack;
    public bool normal_attack_held;
    public bool strong_attack;
    public bool strong_attack_held;

    /// <summary>
    /// Animator trigger names for the two attacks; they must match triggers in the Animator
    /// Controller.
    /// </summary>
    public string normal_attack_string = "Normal Attack";
    public string strong_attack_string = "Strong Attack";

    // attack charge
    private bool charge_attack;
    /// <summary>
    /// Upper bound in seconds on charge_counter, below which jump_to_frame keeps replaying the
    /// charge animation.
    /// </summary>
    public float max_charge = 5;
    public float charge_counter = 0;

    /// <summary>
    /// Combo window opened by the read_next_input animation event. While it is open, a buffered
    /// attack in input_buffer is fired in animator_info.
    /// </summary>
    private bool read_input;
    /// <summary>
    /// Next attack buffered as an attacks value, with -1 meaning none. attacking_state writes it
    /// while read_input_buffer is set.
    /// </summary>
    private int input_buffer = -1;
    private bool read_input_buffer;

    // misc
    public float attack_counter;
    /// <summary>
    /// Seconds spent in the current attack, compared against attack_timer to leave the attacking
    /// state.
    /// </summary>
    public float attack_smooth_stop = 0.5f;
    public float attack_timer = 0.5f;

    public float damaged_counter;
    public float damaged_gravity;
    public float damaged_timer = 0.5f;

    public float smooth_stop = 0.5f;

    /// <summary>
    /// Set true while invincible_counter is below invincible_timer, during an evade and once dead;
    /// read through get_invincible.
    /// </summary>
    private bool invincible;
    /// <summary>
    /// Any value below invincible_timer makes invincibility_timer set invincible and count up until
    /// it reaches the timer.
    /// </summary>
    public float invincible_counter;
    public float invincible_timer = 1;

    private bool evade;
    public float evade_duration = 1;
    public float evade_speed = 5;
    public float evade_turn_speed = 1;
    /// <summary>
    /// Time spent in the current evade; reset to 0 when the evade ends after evade_duration.
    /// </summary>
    private float evade_counter;

    /// <summary>
    /// When set, player-driven movement faces the point where the mouse ray meets a level plane,
    /// instead of using the right stick.
    /// </summary>
    public bool mouse_control;
    /// <summary>
    /// Set by the attack_effect_angle animation event and used as the x rotation of effects spawned
    /// by create_effect.
    /// </summary>
    private float attack_angle;

    public void delete_self() {
        Destroy(gameObject);
    }

    // called by animator on damaged animation finish
    public void return_from_damaged() {
        damaged_counter = damaged_timer;
        // Goes straight to grounded; grounded_state switches to in_air on the next step if there
        // is no ground.
        state = (int)player_states.grounded;
    }

    public void spawn_object(GameObject g_object) {
        // The object is spawned two units above the character, using the character's rotation.
        Vector3 p = transform.position;
        p.y += 2f;
        Instantiate(g_object, p, transform.rotation);
    }

    // get components from the same game object as this script
    void get_components() {
        // Everything except the camera comes from this GameObject, so the Rigidbody, Animator,
        // Collider and Renderer must sit on it. Camera.main needs a camera tagged MainCamera.
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        col = GetComponent<Collider>();
        cam = Camera.main.gameObject;
        rend = GetComponent<Renderer>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (is_player) {
            player = this;
        }
        
        get_components();

        // Starting the counter at the timer means invincibility_timer reports not invincible from
        // the first step.
        invincible_counter = invincible_timer;
    }

    // get player input
    public void input()
    {
        // Static or AI-controlled characters keep their current input values, so an outside script
        // can set them.
        if (!AI_control && !static_object)
        {
            // movement
            h_input = Input.GetAxis("Horizontal");
            v_input = Input.GetAxis("Vertical");

            x_axis = Input.GetAxis("PS4 Right Xaxis");
            y_axis = Input.GetAxis("PS4 Right Yaxis");

            h_input_raw = Input.GetAxisRaw("Horizontal");
            v_input_raw = Input.GetAxisRaw("Vertical");

            // jumping
            jump = Input.GetButtonDown("Jump");
            jump_held = Input.GetButton("Jump");

            // attacking
            normal_attack = Input.GetButtonDown("Normal Attack");
            normal_attack_held = Input.GetButton("Normal Attack");

            strong_attack = Input.GetButtonDown("Strong Attack");
            strong_attack_held = Input.GetButton("Strong Attack");

            // evade
            evade = Input.GetButtonDown("Dash");
        }
    }

    // stop all player aniamation and movement
    public void stop_input()
    {
        // Only movement and jump are cleared; attack and evade flags keep their values until the
        // next input read.
        h_input = 0;
        v_input = 0;

        jump = false;
        jump_held = false;
    }

    void FixedUpdate()
    {
        // not static object
        if (!static_object)
        {
            if (!AI_control)
            {
                input();
            }

            // Zero or negative health overrides whatever state was set, so the dead case runs on
            // every step from here on.
            if (health <= 0)
            {

                state = (int)player_states.dead;
            }


            // The ground check and invincibility run before the state handler, so the handler sees
            // this step's is_grounded. It also lets evading_state set invincible after the timer
            // has cleared it.
            check_states();
            invincibility_timer();
            animator_info();

            if (audio)
            {
                audio_info();
            }


            // Dispatch on the integer state. recovery has no case and falls to default, which does
            // nothing.
            switch (state)
            {
                default:
                    break;

                // grounded
                case (int)player_states.grounded:
                    grounded_state();
                    break;

                // in_air
                case (int)player_states.in_air:
                    in_air_state();
                    break;

                // Attacking
                case (int)player_states.attacking:
                    attacking_state();
                    break;

                // Damaged
                case (int)player_states.damaged:
                    damaged_state();
                    break;

                // evading
                case (int)player_states.evading:
                    evading_state();
                    break;

                // vehicle
                case (int)player_states.vehicle:
                    vehicle_state();
                    break;

                // dead
                case (int)player_states.dead:
                    // When dead, the collider becomes a trigger so it no longer blocks, invincible
                    // is set, horizontal speed eases off and vertical velocity is zeroed.
                    col.isTrigger = true;
                    invincible = true;
                    // With smooth_stop 0.5 the horizontal speed halves on each physics step, for
                    // example 8, then 4, then 2.
                    rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, smooth_stop);
                    rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                    break;
            }
        }
        else
        {
            // Static objects have no state machine, so only the zero-health handling applies to
            // them.
            if (health <= 0)
            {
                col.isTrigger = true;
                invincible = true;
                rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, smooth_stop);
                rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            }
        }
    }

    void audio_info()
    {
        switch (state)
        {
            default:
                break;

            case (int)player_states.grounded:

                // The running loop starts if it is not already playing and is stopped whenever
                // both movement axes are zero.
                if (!Audio_Manager.instance.is_playing("Player Running"))
                {
                    Audio_Manager.instance.play("Player Running");
                }

                if (h_input == 0 && v_input == 0)
                {
                    Audio_Manager.instance.stop("Player Running");
                }

                break;

            case (int)player_states.in_air:

                Audio_Manager.instance.stop("Player Running");
                break;

            case (int)player_states.damaged:

                Audio_Manager.instance.stop("Player Running");
                break;

            case (int)player_states.attacking:
                break;


            case (int)player_states.evading:
                break;


            case (int)player_states.vehicle:
                Audio_Manager.instance.stop("Player Running");
                break;
        }
    }

    // Change animator specs
    void animator_info()
    {
        // State and isGrounded are pushed every step so Animator transitions can follow the code's
        // state. Combo is cleared here and set again only when a buffered attack fires.
        anim.SetBool("isGrounded", is_grounded);
        anim.SetInteger("State", state);
        anim.SetBool("Combo", false);

        switch (state)
        {
            default:
                break;

            // grounded
            case (int)player_states.grounded:

                anim.SetInteger("State", (int)player_states.grounded);
                // Speed is the sum of both axis magnitudes capped at 1: h 0.6 with v 0.6 gives
                // 1.0, and h 0.3 with v 0 gives 0.3.
                anim.SetFloat("Speed", Mathf.Clamp(Mathf.Abs(h_input) + Mathf.Abs(v_input), 0, 1));
                anim.SetFloat("h input", h_input);
                anim.SetFloat("v input", v_input);

                // The normal attack triggers only with a melee weapon. Resetting both triggers
                // first clears any pending one, so only the newest attack is queued.
                if (normal_attack && weapon.melee_weapon)
                {
                    read_input = false;
                    anim.ResetTrigger(normal_attack_string);
                    anim.ResetTrigger(strong_attack_string);
                    anim.SetTrigger(normal_attack_string);
                }

                if (strong_attack)
                {
                    read_input = false;
                    anim.ResetTrigger(normal_attack_string);
                    anim.ResetTrigger(strong_attack_string);
                    anim.SetTrigger(strong_attack_string);
                }

                if (evade)
                {
                    anim.SetTrigger("Evade");
                }

                // jump is the press seen by this input read, so the bool is true only on steps
                // where a new press was detected.
                anim.SetBool("jump", jump);
                break;

            // in air
            case (int)player_states.in_air:

                if (normal_attack && weapon.melee_weapon)
                {
                    read_input = false;
                    anim.ResetTrigger(normal_attack_string);
                    anim.ResetTrigger(strong_attack_string);
                    anim.SetTrigger(normal_attack_string);
                }

                if (strong_attack)
                {
                    read_input = false;
                    anim.ResetTrigger(normal_attack_string);
                    anim.ResetTrigger(strong_attack_string);
                    anim.SetTrigger(strong_attack_string);
                }

                if (evade)
                {
                    anim.SetTrigger("Evade");
                }

                break;

            // attacking
            case (int)player_states.attacking:


                // Previous State lets the Animator choose transitions based on the state the
                // attack started from.
                anim.SetInteger("Previous State", previous_state);

                // A buffered attack fires only after the animation opens the combo window.
                // Afterwards both windows close, the charge restarts and the buffer empties, so
                // each buffered press fires once.
                if (read_input && input_buffer != (int)attacks.no_attack)
                {
                    if (input_buffer == (int)attacks.normal)
                    {
                        anim.ResetTrigger(normal_attack_string);
                        anim.ResetTrigger(strong_attack_string);
                        anim.SetTrigger(normal_attack_string);
                        anim.SetBool("Combo", true);
                    }
                    else if (input_buffer == (int)attacks.strong)
                    {
                        anim.ResetTrigger(normal_attack_string);
                        anim.ResetTrigger(strong_attack_string);
                        anim.SetTrigger(strong_attack_string);
                        anim.SetBool("Combo", true);
                    }

                    read_input = false;
                    read_input_buffer = false;
                    charge_counter = 0;
                    input_buffer = (int)attacks.no_attack;
                }

                if (evade)
                {
                    anim.SetTrigger("Evade");
                }

                break;

            // damaged
            case (int)player_states.damaged:
                break;

            // evading
            case (int)player_states.evading:
                break;

            // vehicle
            case (int)player_states.vehicle:
                break;
        }
    }

    // vehicle logic
    void vehicle_state()
    {
        // The weapon is kept off on every step while in a vehicle; nothing here moves the body.
        weapon.active = false;
    }

    // player is grounded
    void grounded_state()
    {
        // if not on the ground, set state to being in the air
        if (is_grounded == false)
        {
            // A state change takes effect on the next step; the rest of the grounded logic still
            // runs on this one.
            state = (int)player_states.in_air;
        }
        
        movement();

        // Refilling the jump counters on every grounded step gives a jump started here its full
        // held-jump time in in_air_state.
        num_jumps = 0;
        isJumping = true;
        jumpTimeCounter = jumpTime;

        if (jump)
        {
            // Vertical velocity is set directly, so jump height does not depend on the current
            // fall speed.
            rb.velocity = new Vector3(rb.velocity.x, jump_power, rb.velocity.z);
        }

        // Only AI-controlled characters enter attacking here; for player input, animator_info only
        // sets Animator triggers.
        if (AI_control)
        {
            if (normal_attack || strong_attack)
            {
                previous_state = state;
                attack_counter = 0;
                state = (int)player_states.attacking;
            }
        }

        // Holding normal attack keeps the weapon active. On release only non-melee weapons are
        // switched off; melee ones are left to weapon_active_true and weapon_active_false.
        if (normal_attack_held)
        {
            weapon.active = true;
        }
        else
        {
            if (!weapon.melee_weapon)
            {
                weapon.active = false;
            }
        }

        if (evade)
        {
            if (h_input != 0 || v_input != 0)
            {
                Vector3 cam_forward = cam.transform.forward;
                Vector3 cam_right = cam.transform.right;

                cam_forward.y = 0;
                cam_right.y = 0;

                cam_forward = cam_forward.normalized;
                cam_right = cam_right.normalized;
            }
        }

    }


    void in_air_state()
    {
        // if on the ground, set state to be grounded
        if (is_grounded == true)
        {
            state = (int)player_states.grounded;
        }

        movement();

        // Each air jump adds to num_jumps, up to air_jumps. With air_jumps at 1, one extra jump is
        // allowed before landing.
        if (jump && num_jumps < air_jumps)
        {
            isJumping = true;
            jumpTimeCounter = jumpTime;
            rb.velocity = new Vector3(rb.velocity.x, jump_power, rb.velocity.z);
            num_jumps++;
        }

        // Holding jump keeps upward velocity at jump_power until jumpTimeCounter runs out, and
        // releasing jump ends the rise for the rest of this jump. For example, jumpTime 0.2 with
        // 0.02 s steps gives about 10 steps of sustained rise.
        if (jump_held && isJumping == true)
        {
            if (jumpTimeCounter > 0)
            {
                rb.velocity = new Vector3(rb.velocity.x, jump_power, rb.velocity.z);
                jumpTimeCounter -= Time.deltaTime;
            }
            else
            {
                isJumping = false;
            }
        }

        if (!jump_held)
        {
            isJumping = false;
        }

        if(normal_attack_held)
        {
            weapon.active = true;
        }
        else
        {
            if (!weapon.melee_weapon)
            {
                weapon.active = false;
            }
        }

        if (evade)
        {
            if (h_input != 0 || v_input != 0)
            {
                Vector3 cam_forward = cam.transform.forward;
                Vector3 cam_right = cam.transform.right;

                cam_forward.y = 0;
                cam_right.y = 0;

                cam_forward = cam_forward.normalized;
                cam_right = cam_right.normalized;
            }
        }
    }

    // crouching state
    void crouched_state()
    {
        if (is_grounded == true)
        {
            state = (int)player_states.grounded;
        }
    }

    // player atttack
    void attacking_state()
    {
        // attack_counter is zeroed only when an AI attack starts in grounded_state. The attack
        // ends when it reaches attack_timer, and state returns to previous_state.
        attack_counter += Time.deltaTime;

        // Each step moves velocity toward zero by the fraction attack_smooth_stop, which animation
        // events can change through attack_smooth_stop_change. A value of 1 stops at once and 0
        // keeps the speed.
        rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, attack_smooth_stop);

        // While the animation holds the buffer window open, a new press is stored for
        // animator_info. If both are pressed on the same step, normal wins over strong.
        if (read_input_buffer)
        {
            if (normal_attack)
            {
                input_buffer = (int)attacks.normal;
            }
            else if (strong_attack)
            {
                input_buffer = (int)attacks.strong;
            }
        }

        // charge_attack is set by jump_to_frame. Holding either attack button then adds to
        // charge_counter, which jump_to_frame compares with max_charge.
        if (charge_attack)
        {
            if (normal_attack_held || strong_attack_held)
            {
                charge_counter += Time.deltaTime;

                if (h_input != 0 || v_input != 0)
                {
                    Vector3 cam_forward = cam.transform.forward;
                    Vector3 cam_right = cam.transform.right;

                    cam_forward.y = 0;
                    cam_right.y = 0;

                    cam_forward = cam_forward.normalized;
                    cam_right = cam_right.normalized;
                }
            }
        }

        if (!AI_control)
        {
            if (x_axis != 0 || y_axis != 0)
            {
                // During attacks the right stick turns the character, with x mapped to world x and
                // y to world z rather than to camera axes.
                Direction_Rotation(new Vector3(x_axis, 0, y_axis), turnSmoothing);
            }
        }

        if (evade)
        {
            if (h_input != 0 || v_input != 0)
            {
                Vector3 cam_forward = cam.transform.forward;
                Vector3 cam_right = cam.transform.right;

                cam_forward.y = 0;
                cam_right.y = 0;

                cam_forward = cam_forward.normalized;
                cam_right = cam_right.normalized;
            }

            // Evade leaves the attack here, but the timer check below runs afterwards, so a
            // timeout on the same step sets state back to previous_state.
            state = (int)player_states.evading;
        }

        if (attack_counter >= attack_timer)
        {
            state = previous_state;
        }

    }

    // player damaged
    void damaged_state()
    {
        // Damage lasts damaged_timer seconds while velocity eases off, then goes to grounded;
        // grounded_state moves to in_air if the character is airborne.
        damaged_counter += Time.deltaTime;

        rb.velocity = Vector3.Lerp(rb.velocity, Vector3.zero, smooth_stop);

        if (damaged_counter >= damaged_timer)
        {
            damaged_counter = 0;

            state = (int)player_states.grounded;
        }
    }

    // checks if player is invincible or not
    void invincibility_timer()
    {
        // The counter runs up to invincible_timer and then stops. For example, with the timer at 1
        // and the counter at 0, invincible stays true for one second.
        if (invincible_counter < invincible_timer)
        {
            invincible = true;
            invincible_counter += Time.deltaTime;
        }

        else
        {
            invincible = false;
        }
    }

    // returnss if invincible or not
    public bool get_invincible()
    {
        return invincible;
    }

    void evading_state()
    {
        invincible = true;

        // Velocity, including its vertical part, is replaced each step by evade_speed along the
        // current facing, which the right stick can still turn.
        rb.velocity = transform.forward * evade_speed;

        evade_counter += Time.deltaTime;

        if (h_input != 0 || v_input != 0)
        {
            Vector3 cam_forward = cam.transform.forward;
            Vector3 cam_right = cam.transform.right;

            cam_forward.y = 0;
            cam_right.y = 0;

            cam_forward = cam_forward.normalized;
            cam_right = cam_right.normalized;
        }

        if (x_axis != 0 || y_axis != 0)
        {
            Direction_Rotation(new Vector3(x_axis, 0, y_axis), turnSmoothing);
        }

        if (evade_counter >= evade_duration)
        {
            invincible = false;
            evade_counter = 0;
            // Ending in in_air lets in_air_state switch to grounded on the next step if the feet
            // touch ground.
            state = (int)player_states.in_air;
        }
    }

    // Checks player states
    void check_states()
    {
        // Any collider on ground_layers within grounded_radius of feet_position counts. The
        // character's own collider must not be on those layers, or it would always read as
        // grounded.
        is_grounded = Physics.CheckSphere(feet_position.position, grounded_radius, ground_layers);
    }


    // Player Movement
    void movement()
    {
        if (!AI_control)
        {
            // Camera axes are flattened to the ground plane and renormalized, so a tilted camera
            // does not shorten movement or push into the ground.
            Vector3 cam_forward = cam.transform.forward;
            Vector3 cam_right = cam.transform.right;

            cam_forward.y = 0;
            cam_right.y = 0;

            cam_forward = cam_forward.normalized;
            cam_right = cam_right.normalized;
            
            // Horizontal velocity is replaced each step while the vertical part is kept, so
            // gravity and jumps still apply. With move_speed 10, v_input 1 gives 10 units/s along
            // camera forward, and full diagonal input gives about 14.1.
            rb.velocity = (cam_forward * v_input + cam_right * h_input) * move_speed + new Vector3(0, rb.velocity.y, 0); 

            if (mouse_control)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // An upward-facing plane at the character's height; where the mouse ray hits it
                // gives the point to face, which keeps the look target level.
                Plane plane = new Plane(Vector3.up, transform.position);

                float distance;

                if (plane.Raycast(ray, out distance))
                {
                    Vector3 target_point = ray.GetPoint(distance);
                    Debug.DrawLine(ray.origin, target_point, Color.blue);

                    transform.LookAt(new Vector3(target_point.x, transform.position.y, target_point.z));

                }
            }
            else
            {
                if (x_axis != 0 || y_axis != 0)
                {
                    Direction_Rotation(cam_forward * y_axis + cam_right * x_axis, turnSmoothing);
                }
            }
        }
        else
        {
            // AI input is read as world x and z directly, not relative to the camera.
            rb.velocity = new Vector3(h_input, 0, v_input) * move_speed + new Vector3(0, rb.velocity.y, 0);
            if (h_input != 0 || v_input != 0)
            {
                Direction_Rotation(new Vector3(h_input, 0, v_input), turnSmoothing);
            }
        }

    }


    // Direction Rotation, need agent script for it to work in AI
    public void Direction_Rotation( Vector3 targetDir, float speed)
    {
        // Callers pass only nonzero directions. The Lerp factor is speed * deltaTime, so 5 * 0.02
        // = 0.1 closes a tenth of the remaining rotation on each step.
        Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
        Quaternion smoothedRotation = Quaternion.Lerp(rb.rotation, targetRotation, speed * Time.deltaTime);
        rb.MoveRotation(smoothedRotation);
        
    }

    public void AI_Rotation(Vector3 targetDir)
    {
        // The body is snapped straight to face targetDir through MoveRotation.
        Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
        Quaternion.Lerp(rb.rotation, targetRotation, turnSmoothing * Time.deltaTime);
        rb.MoveRotation(targetRotation);
    }

    //**************
    // Animation BAsed Functions
    //**************
    public void change_state(int s)
    {
        // Animation events set state by its integer value, using the numbering of player_states.
        state = s;
    }
    public void move_forward(float speed)
    {
        // AddForce uses ForceMode.Force by default, so the push depends on the physics step and
        // the body's mass.
        rb.AddForce(speed * transform.forward);
    }

    public void move_backward(float speed)
    {
        rb.AddForce(-transform.forward * speed);
    }

    public void move_up(float speed)
    {
        rb.AddForce(speed * Vector3.up);
    }

    public void move_down(float speed)
    {
        rb.AddForce(speed * -Vector3.up);
    }

    //**************
    // Animation BAsed Functions END
    //**************
    public void free_movement()
    {
        // A Vector2 is built here, so the velocity's z component becomes 0 and only x and y are
        // set.
        rb.velocity = new Vector2(h_input * move_speed, rb.velocity.y);
    }


    // if using melee swipe attacks, activates the attack 
    public void weapon_active_true()
    {
        weapon.active = true;
    }

    public void weapon_active_false()
    {
        weapon.active = false;
    }

    public void read_next_input()
    {
        // Opens the combo window that the attacking case of animator_info checks.
        read_input = true;
    }

    public void read_next_input_buffer()
    {
        // Opens the buffer window in which attacking_state records the next attack press.
        read_input_buffer = true;
    }

    // If using melee swipe attacks, changes state back to previous state(for combos) 
    public void attack_state_change()
    {
        state = previous_state;
    }

    // changes smooth stop value
    public void attack_smooth_stop_change(float value)
    {
        attack_smooth_stop = value;
    }

    public void attack_effect_angle(float z_angle)
    {
        attack_angle = z_angle;
    }

    public void create_effect(GameObject effect)
    {
        Vector3 pos = transform.position;
        // The effect uses the stored attack_angle for x, with fixed y 30 and z -90. It is parented
        // to this transform so it follows the character.
        Quaternion rot = Quaternion.Euler(-attack_angle, 30, -90);

        Instantiate(effect, pos, rot, transform);
    }

    public void create_attack_effect()
    {
        Vector3 pos = transform.position;
        pos.y ++;
    }

    public void set_anim_name(string name)
    {
        anim_name = name;
    }

    /// <summary>
    /// While an attack button stays held and charge_counter is below max_charge, this restarts the
    /// state named by set_anim_name on layer 0 at the normalized time frame. It also flags charging
    /// for attacking_state.
    /// </summary>
    public void jump_to_frame(float frame)
    {
        if (normal_attack_held || strong_attack_held)
        {
            if (charge_counter < max_charge)
            {
                anim.Play(anim_name, 0, frame);
                charge_attack = true;
            }
        }
    }

    private string anim_name = "";
}
