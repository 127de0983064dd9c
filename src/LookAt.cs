using UnityEngine;

/// <summary>
/// Use this to make the healthbar look at the camera
/// </summary>
public class LookAt : MonoBehaviour
{
    public Camera cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 look_at = cam.transform.position;
        // Aims at the point on y = 0 below the camera, not at the camera itself.
        look_at.y = 0;
        transform.LookAt(look_at);
    }
}
