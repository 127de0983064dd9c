using UnityEngine;

/// <summary>
/// Plays, stops and reports named sounds. Each sound is an AudioSource whose object is named as
/// the sound, such as "Damaged" or "Player Running".
/// </summary>
public class Audio_Manager : MonoBehaviour
{
    public static Audio_Manager instance;

    public AudioSource[] sounds;

    void Awake()
    {
        instance = this;
    }

    AudioSource find(string sound_name)
    {
        foreach (AudioSource sound in sounds)
        {
            if (sound.name == sound_name)
            {
                return sound;
            }
        }
        return null;
    }

    public void play(string sound_name)
    {
        find(sound_name).Play();
    }

    public void stop(string sound_name)
    {
        find(sound_name).Stop();
    }

    public bool is_playing(string sound_name)
    {
        return find(sound_name).isPlaying;
    }
}
