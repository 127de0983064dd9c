using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves followingMe along the path this object has taken, keeping it followDistance behind.
/// </summary>
public class civillianFollow : MonoBehaviour
{
    public GameObject followingMe;
    public int followDistance;
    public int followDelay;

    List<Vector3> storedPositions;


    public int speed;


    void Awake()
    {
        storedPositions = new List<Vector3>(); //inicaliser liste

        if (!followingMe)//check if there is a FollowingMe Gameobject, if not log an error
        {
            Debug.Log("The FollowingMe gameobject was not set");
        }
        // With a distance of 0 the follower is pulled right onto the path every frame.
        if (followDistance == 0)//if the followDistance is 0, script wont work, so
        {
            Debug.Log("Please set distance higher then 0"); //log a message
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;
      

        // A position is added every frame; while the follower is within range the oldest are
        // dropped down to followDelay, so no backlog builds up.
        storedPositions.Add(transform.position);//every frame adds its position to the list

        // if the distance between this object and FollowingMe is more than followDistance, move FollowingMe along the stored path
        if ((transform.position - followingMe.transform.position).magnitude > followDistance && storedPositions.Count > followDelay)
        {

            // The follower moves up to speed × deltaTime toward the oldest stored point, and that
            // point is dropped whether or not it was reached.
            followingMe.transform.position = Vector3.MoveTowards(followingMe.transform.position, storedPositions[0], step);


            storedPositions.RemoveAt(0); //remove the next item from the list
        }
        else if (storedPositions.Count > followDelay)
        {
            storedPositions.RemoveAt(0);
        }



    }
}
