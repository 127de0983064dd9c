using UnityEngine;

public class cloudMovment : MonoBehaviour {

    public float speed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the local y axis at 6 × speed degrees per second. A speed of 1 gives a full
        // turn in 60 seconds.
        transform.Rotate(0, (6 * speed) * Time.deltaTime, 0, Space.Self);
    }
}
