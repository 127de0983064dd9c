/*
 * On its first physics step it spawns shot_count bullets in a fan and optionally triggers hit stop
 * and screen shake. It then destroys itself once life_time runs out.
 */
using UnityEngine;

public class Shotgun_Spread : MonoBehaviour
{
    public GameObject bullet;
    public int shot_count = 5;
    public float shot_spread = 20;
    public bool hitstop;
    public bool screenshake;
    public float hitstop_amount = 0.1f;
    public float screenshake_amount = 0.3f;

    public float life_time = 0.2f;
    private Quaternion bullet_rotation;
    public bool spawn = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (spawn)
        {
            bullet_rotation.eulerAngles = transform.localEulerAngles;

            for (int i = 0; i < shot_count; i ++)
            {
                Instantiate(bullet, transform.position, bullet_rotation);
                // Each bullet turns shot_spread degrees further around y, starting from the
                // object's own angle, so the fan opens to one side. With 5 shots at 20 degrees the
                // yaw offsets are 0, 20, 40, 60 and 80.
                bullet_rotation.eulerAngles = new Vector3(bullet_rotation.eulerAngles.x, bullet_rotation.eulerAngles.y + shot_spread, bullet_rotation.eulerAngles.z);
            }

            if (hitstop)
            {
                FindObjectOfType<Hit_Stop>().Stop(hitstop_amount);
            }

            if (screenshake)
            {
                ScreenShake.instance.StartShake(screenshake_amount, screenshake_amount);
            }


            spawn = false;
        }


        // Inside FixedUpdate, Time.deltaTime is the fixed step, so life_time counts physics
        // seconds.
        life_time -= Time.deltaTime;

        if (life_time <= 0)
        {
            Destroy(gameObject);
        }
    }
}
