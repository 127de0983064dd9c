/*
 * Drives an enemy's isometric_player by writing its input fields each physics step, the way a
 * controller would, through a three-state machine kept in ai_state. Neutral waits until the tagged
 * Player is within aggro_range. Pursuing steers and paths toward the player, jumps when the player
 * stands higher, and once within attack_distance requests one randomly chosen attack. Attacking
 * clears the attack requests, turns toward the player and hands control back to pursuing.
 */
using UnityEngine;
using UnityEngine.AI;

public class Charge_Zombie : MonoBehaviour
{

    public enum ai_states
    {
        neutral,
        persuing,
        attacking
    }

    public GameObject player;
    public isometric_player pm;

    /// <summary>
    /// When type is 0, FixedUpdate only refreshes player_distance and writes no inputs; any other
    /// value runs the state machine.
    /// </summary>
    public int type;
    public int ai_state;
    public int charge_speed;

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

        // The target is the object tagged Player found at start, whatever was assigned above;
        // FixedUpdate reads its transform on every step.
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        player_distance = Vector3.Distance(transform.position, player.transform.position);

        if (type != 0)
        {
            // Jump and movement inputs are cleared at the top of every step, so a state must set
            // them again each step for them to hold; the attack flags are not cleared here.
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

                    // Falling back to neutral does not leave the case early; the rest of the
                    // pursuing code still runs this step.
                    if (player_distance > aggro_range)
                    {
                        ai_state = (int)ai_states.neutral;
                        pm.jump = false;
                    }

                    if (player_distance <= attack_distance)
                    {
                        pm.jump = false;
                        // The int overload of Random.Range excludes the upper bound, so it returns
                        // 0 to 9 and each attack has a 5 in 10 chance.
                        if (Random.Range(0, 10) < 5)
                        {
                            pm.normal_attack = true;
                        }
                        else
                        {
                            pm.strong_attack = true;
                        }
                        ai_state = (int)ai_states.attacking;
                    }


                    // Example: player at y 2.5 and this enemy at y 1.0 gives 2.5 > 2.0, so jump is
                    // set for this step.
                    if (player.transform.position.y > transform.position.y + 1)
                    {
                        pm.jump = true;
                    }
                    else
                    {
                        pm.jump = false;
                    }


                    if (pm.state == (int)isometric_player.player_states.grounded)
                    {
                        // inputV points from the player to this enemy and its negation toward the
                        // player; it is not normalized, so a player 3 units east gives h_input 3.
                        inputV = transform.position - player.transform.position;
                        inputV.y = 0;
                        agent.enabled = true;
                        agent.SetDestination(player.transform.position);

                        pm.h_input = -inputV.x;
                        pm.v_input = -inputV.z;
                    }
                    else
                    {
                        // Away from the grounded state the agent is switched off and no movement
                        // input is written.
                        agent.enabled = false;
                        pm.h_input = 0;
                        pm.v_input = 0;
                    }



                    break;
                case (int)ai_states.attacking:

                    agent.enabled = false;
                    pm.jump = false;
                    // The attack flags set on entering this state are cleared on the next step, so
                    // each attack request lasts one physics step.
                    pm.normal_attack = false;
                    pm.strong_attack = false;

                    Vector3 target = -(transform.position - player.transform.position);
                    target.y = 0;
                    // target points from this enemy to the player on the flat plane.
                    pm.Direction_Rotation(target, 5.0f);


                    if (player_distance > attack_distance)
                    {
                        ai_state = (int)ai_states.persuing;
                    }

                    // The state goes back to pursuing on every pass, so attacking lasts a single
                    // step whatever the distance.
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
