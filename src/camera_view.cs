/*
 * A trigger zone that changes the isometric_camera while an object tagged player_tag or
 * PlayerVehicle passes through. On entry it sets the camera distance and, when point_based, makes
 * point the followed target; on exit it restores the camera's default_player and default_distance.
 */
using UnityEngine;

public class camera_view : MonoBehaviour
{
    public string player_tag = "Player";
    public bool point_based;
    public Transform point;
    public float distance;
    public bool work;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing point_based once point is missing keeps entry from giving the camera a null
        // target.
        if(point == null)
        {
            point_based = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == player_tag || col.gameObject.tag == "PlayerVehicle")
        {
            if (point_based) {
                FindObjectOfType<isometric_camera>().player = point;
            }
            FindObjectOfType<isometric_camera>().distance = distance;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == player_tag || col.gameObject.tag == "PlayerVehicle")
        {
            FindObjectOfType<isometric_camera>().player = FindObjectOfType<isometric_camera>().default_player;
            FindObjectOfType<isometric_camera>().distance = FindObjectOfType<isometric_camera>().default_distance;
        }
    }
}
