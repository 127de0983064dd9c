using UnityEngine;

public class Bullet : MonoBehaviour
{

    public float speed = 1.0f;
    public float life_line = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Speed is in units per physics step, not per second, so how far it moves depends on the
        // fixed timestep.
        transform.Translate(Vector3.forward * speed);

        // Time.deltaTime inside FixedUpdate gives the fixed step, so life_line counts down in
        // seconds.
        life_line -= Time.deltaTime;
        if(life_line <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
