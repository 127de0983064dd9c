using UnityEngine;

/// <summary>
/// Freezes game time for a number of real seconds, then lets it run again.
/// </summary>
public class Hit_Stop : MonoBehaviour
{
    private float stop_counter;

    public void Stop(float duration)
    {
        stop_counter = duration;
        Time.timeScale = 0;
    }

    // Update is called once per frame, and still runs while time is frozen
    void Update()
    {
        if (stop_counter > 0)
        {
            stop_counter -= Time.unscaledDeltaTime;

            if (stop_counter <= 0)
            {
                Time.timeScale = 1;
            }
        }
    }
}
