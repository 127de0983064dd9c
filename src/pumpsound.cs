/*
 * Start launches a coroutine that waits six seconds of scaled time and then plays the pump audio
 * source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pumpsound : MonoBehaviour
{
 public AudioSource pump;

    private void Start()
    {
        StartCoroutine(coroutine());
    }
    IEnumerator coroutine()
    {
        yield return new WaitForSeconds(6);
        pump.Play();
    }

    private void Update()
    {
        
    }
}
