using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carsound : MonoBehaviour
{
    public AudioSource car;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(coroutine());
    }

    /// <summary>
    /// Starts the car sound 3 seconds after Start. This lines up with cameraswitch moving to cam2.
    /// </summary>
    IEnumerator coroutine()
    {
        yield return new WaitForSeconds(3f);
        car.Play();
        yield return new WaitForSeconds(2f);
        

    }

    // Update is called once per frame
    void Update()
    {
       
    }    
}
