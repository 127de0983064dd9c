/*
 * Drives a companion's isometric_player inputs each physics step. Neutral waits until the Player
 * is within aggro_range. Pursuing holds normal attack and steers at an Enemy-tagged collider
 * within attack_distance, or else steers toward the player, switching on the NavMeshAgent only
 * beyond max_follow_range. It also presses normal attack whenever its own vehicle state differs
 * from the player's, which is the press driver_seat reads to seat or release a character. When the
 * civilian is dead, it sets the player's health to 0.
 */
using System.Linq; 
using UnityEngine;
using UnityEngine.AI;

public class Civilian_AI : MonoBehaviour
{
    public enum ai_states
    {
        neutral,
        persuing,
        attacking,
    }

    public GameObject player;
    public isometric_player player_ip;
    public isometric_player pm;

    //entity type
    public int type;
    public int ai_state;

    public float aggro_range;
    public float attack_distance;
    public float max_follow_range = 4.0f;

    public float dash_distance;

    public float test;

    public Vector3 inputV;

    public float player_distance;

    public NavMeshAgent agent;
    public float default_agent_speed;

    /// <summary>
    /// Holds the Enemy colliders found in the latest pursuit step, where the inspector can show
    /// them.
    /// </summary>
    public Collider[] test2;

    // Start is called before the first frame update
    void Start()
    {
        if (type == 0)
        {
            player = this.gameObject;
        }

        pm = GetComponent<isometric_player>();



        agent = GetComponent<NavMeshAgent>();

        default_agent_speed = agent.speed;

        player = GameObject.FindWithTag("Player");
        // player_ip is read on every pursuit step for its vehicle state and written when this
        // civilian is dead.
        player_ip = player.GetComponent<isometric_player>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
       

        player_distance = Vector3.Distance(transform.position, player.transform.position);

        if (type != 0)
        {
            // Inputs are cleared at the top of each step; normal_attack_held and normal_attack are
            // not, and keep their last value until set below.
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

                    if (player_distance > aggro_range)
                    {
                        ai_state = (int)ai_states.neutral;
                        pm.jump = false;
                    }

                    // While damaged or dead, the civilian neither targets nor paths.
                    if (pm.state != (int)isometric_player.player_states.damaged && pm.state != (int)isometric_player.player_states.dead)
                    {
                        // OverlapSphere returns every collider touching a sphere of radius
                        // attack_distance, and the filter keeps only those tagged Enemy.
                        Collider[] hitColliders = Physics.OverlapSphere(transform.position, attack_distance);
                        hitColliders = hitColliders.Where(c => c.gameObject.tag == "Enemy").ToArray();

                        test2 = hitColliders;



                        //if is in the range
                        if (hitColliders.Length != 0)
                        {
                            // Steering uses the first entry of the array, which is not necessarily
                            // the nearest enemy; the offset is not normalized, so farther enemies
                            // give larger inputs.
                            inputV = transform.position - hitColliders[0].transform.position;
                            inputV.y = 0;

                            pm.h_input = -inputV.x;
                            pm.v_input = -inputV.z;

                            // normal_attack_held stays true while any enemy is in range, and is
                            // cleared once none is or the civilian dies.
                            pm.normal_attack_held = true;
                        }
                        else//keep going towards the player
                        {
                            pm.normal_attack_held = false;
                            inputV = transform.position - player.transform.position;
                            inputV.y = 0;

                            pm.h_input = -inputV.x;
                            pm.v_input = -inputV.z;

                        }

                        // Example with max_follow_range 4: at 6 units the agent paths to the
                        // player; at 3 it is switched off and only the direct inputs move the
                        // civilian.
                        if (player_distance > max_follow_range)
                        {
                            agent.enabled = true;
                            agent.SetDestination(player.transform.position);
                        }
                        else
                        {
                            agent.enabled = false;
                        }
                    }
                    else
                    {
                        // While damaged or dead the agent is off and no movement input is written
                        // this step.
                        agent.enabled = false;
                    }


                    //follow the player into or out of a vehicle
                    if (player_ip.state == (int)isometric_player.player_states.vehicle && pm.state != (int)isometric_player.player_states.vehicle)
                    {
                        // The four checks cover every pairing of the two vehicle states:
                        // normal_attack is pressed while they differ and released once they match,
                        // so the civilian follows the player into or out of a seat.
                        pm.normal_attack = true;
                    }

                    if (player_ip.state == (int)isometric_player.player_states.vehicle && pm.state == (int)isometric_player.player_states.vehicle)
                    {
                        pm.normal_attack = false;
                    }

                    if (player_ip.state != (int)isometric_player.player_states.vehicle && pm.state == (int)isometric_player.player_states.vehicle)
                    {
                        pm.normal_attack = true;
                    }

                    if (player_ip.state != (int)isometric_player.player_states.vehicle && pm.state != (int)isometric_player.player_states.vehicle)
                    {
                        pm.normal_attack = false;
                    }

                    break;
            }


            //civilian dead
            if (pm.state == (int)isometric_player.player_states.dead)
            {
                // This block runs after the switch whatever ai_state holds, on each step the
                // civilian is dead.
                pm.normal_attack_held = false;
                
                agent.enabled = false;
                // The player's health is set to 0 on each such step.
                player_ip.health = 0;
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
