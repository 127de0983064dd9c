using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// After delayForText seconds it shows the stored level name, and after delayForLevelLoad seconds
/// it loads the scene named in PlayerPrefs "level".
/// </summary>
public class DelayActivate : MonoBehaviour
{
    public float delayForText;
    public float delayForLevelLoad;
    public Text text;

    // Use this for initialization
    void Start()
    {
        text.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        delayForText -= Time.deltaTime; //sets the timer going
        delayForLevelLoad -= Time.deltaTime; //sets the timer going

        if (delayForText <= 0) //when it reaches 0
        {
            // Unset keys give an empty string, so this shows empty text.
            text.text = PlayerPrefs.GetString("levelName");
            text.enabled = true; //we make it active
        }

        if(delayForLevelLoad <= 0)
        {
            // Once the timer runs out this call repeats every frame until the scene changes.
            SceneManager.LoadScene(PlayerPrefs.GetString("level"));
        }
    }
}
