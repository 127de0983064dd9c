/*
 * Plays a fixed camera sequence at scene start: only cam1 is active, after 3 seconds cam2 replaces
 * it, and 2 seconds later cam3 takes over and stays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cameraswitch : MonoBehaviour
{
    public Camera cam1;
    public Camera cam2;
    public Camera cam3;
    private float timed = 1f;

  

    // Start is called before the first frame update
    void Start()
    {
        cam3.gameObject.SetActive(false);
        cam2.gameObject.SetActive(false);
        cam1.gameObject.SetActive(true);

        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the sequence in place.
        StartCoroutine(coroutine());
    }

    IEnumerator coroutine()
    {
        yield return new WaitForSeconds(3f);
        cam1.gameObject.SetActive(false);
        cam2.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        cam2.gameObject.SetActive(false);
        cam3.gameObject.SetActive(true);


    }

    // Update is called once per frame
    void Update()
    {
       
    }   
}
