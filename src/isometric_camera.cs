using UnityEngine;

/// <summary>
/// Follows player, keeping distance back along the camera's own view direction. camera_view
/// zones change player and distance and put back the defaults, the values it started with.
/// </summary>
public class isometric_camera : MonoBehaviour
{
    public Transform player;
    public float distance = 20;

    public Transform default_player;
    public float default_distance;

    // Start is called before the first frame update
    void Start()
    {
        default_player = player;
        default_distance = distance;
    }

    // follows after everything has moved this frame
    void LateUpdate()
    {
        transform.position = player.position - transform.forward * distance;
    }
}
