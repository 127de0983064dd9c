using UnityEngine;

/// <summary>
/// Shakes the camera by random offsets within the given strength for the given length, then
/// puts it back where it rests. It moves the camera's local position, so with the camera as a
/// child of the isometric_camera object it shakes on top of the follow.
/// </summary>
public class ScreenShake : MonoBehaviour
{
    public static ScreenShake instance;

    private Vector3 rest_position;
    private float shake_length;
    private float shake_strength;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        rest_position = transform.localPosition;
    }

    public void StartShake(float length, float strength)
    {
        shake_length = length;
        shake_strength = strength;
    }

    void LateUpdate()
    {
        if (shake_length > 0)
        {
            shake_length -= Time.deltaTime;
            transform.localPosition = rest_position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shake_strength;
        }
        else
        {
            transform.localPosition = rest_position;
        }
    }
}
