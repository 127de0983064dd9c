/*
 * Drives an enemy's isometric_player by writing its inputs each physics step through a three-state
 * machine in ai_state. Neutral waits until the tagged Player is within aggro_range. Pursuing paths
 * and steers toward the player while grounded, and within attack_distance requests a normal or
 * strong attack at even odds. Attacking clears those requests, turns toward the player and returns
 * to pursuing; jump is only ever cleared, so this enemy stays on the ground.
 */
using UnityEngine;
using UnityEngine.AI;

public class basic_zombie : MonoBehaviour
{
    public enum ai_states
    {
        neutral,
        persuing,
        attacking,
    }

    public GameObject player;
    public isometric_player pm;

    //entity type
    public int type;
    public int ai_state;

    public float aggro_range;
    public float attack_distance;
    public float dash_distance;

    public float test;

    public Vector3 inputV;

    public float player_distance;

    public NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        if (type == 0)
        {
            player = this.gameObject;
        }

        pm = GetComponent<isometric_player>();

        agent = GetComponent<NavMeshAgent>();

       // The target becomes the object tagged Player found at start, and FixedUpdate reads its
       // transform on every step.
       player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        player_distance = Vector3.Distance(transform.position, player.transform.position);

        if (type != 0)
        {
            // Inputs are reset each step, so movement only continues while pursuing sets it again.
            pm.jump = false;
            pm.h_input = 0;
            pm.v_input = 0;


            switch (ai_state)
            {
                //The ai pretty much idles, and if the player is in range, it becomes active
                case (int)ai_states.neutral:

                    pm.h_input = Mathf.Lerp(pm.h_input, 0, 2 * Time.deltaTime);
                    pm.v_input = Mathf.Lerp(pm.h_input, 0, 2 * Time.deltaTime);

                    if (Vector3.Distance(transform.position, player.transform.position) <= aggro_range)
                    {
                        ai_state = (int)ai_states.persuing;
                    }

                    break;
                case (int)ai_states.persuing:

                    // Dropping to neutral does not end the step; the attack and pathing checks
                    // below still run.
                    if (player_distance > aggro_range)
                    {
                        ai_state = (int)ai_states.neutral;
                        pm.jump = false;
                    }

                    if (player_distance <= attack_distance)
                    {
                        pm.jump = false;
                        // Integer Random.Range yields 0 to 9, so values 0 to 4 pick the normal
                        // attack and 5 to 9 the strong one.
                        if(Random.Range(0, 10) < 5)
                        {
                            pm.normal_attack = true;
                        }
                        else
                        {
                            pm.strong_attack = true;
                        }
                        ai_state = (int)ai_states.attacking;
                    }

                    if (pm.state == (int)isometric_player.player_states.grounded)
                    {
                        // The offset is from player to enemy, hence the negations below; it is not
                        // normalized, so input grows with distance.
                        inputV = transform.position - player.transform.position;
                        inputV.y = 0;
                        agent.enabled = true;
                        agent.SetDestination(player.transform.position);

                        pm.h_input = -inputV.x;
                        pm.v_input = -inputV.z;
                    }
                    else
                    {
                        // Off the ground the agent is disabled and movement inputs stay 0.
                        agent.enabled = false;
                        pm.h_input = 0;
                        pm.v_input = 0;
                    }

                        

                    break;
                case (int)ai_states.attacking:

                    agent.enabled = false;
                    pm.jump = false;
                    // Clearing here limits each attack request to the one step after it was set.
                    pm.normal_attack = false;
                    pm.strong_attack = false;

                    Vector3 target = -(transform.position - player.transform.position);
                    target.y = 0;
                    pm.Direction_Rotation(target, 5.0f);


                    if (player_distance > attack_distance)
                    {
                        ai_state = (int)ai_states.persuing;
                    }

                    // This assignment runs on every pass, so attacking always lasts one step.
                    ai_state = (int)ai_states.persuing;

                    break;
            }
        }
    }

    /// <summary>
    /// Draws a debug line from this object along direction, scale units long, kept on screen for
    /// scale seconds.
    /// </summary>
    void DrawHelperAtCenter(Vector3 direction, Color color, float scale)
    {
        Gizmos.color = color;
        Vector3 destination = transform.position + direction * scale;
        Debug.DrawLine(transform.position, destination, color, scale);
    }
}   
