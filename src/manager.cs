/*
 * Scene-loading helpers for UI: reload the active scene by name, load the scene named in the
 * lastLoadedScene PlayerPrefs string, load Title or SampleScene, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class manager : MonoBehaviour
{
    public void loadcurrentscene()
    {
        Scene scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);

    }
    public void RestartGame()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("lastLoadedScene"));
    }

    public void GameMenu()
    {
        SceneManager.LoadScene("Title");
    }

    public void GameQuit()
    {
        Application.Quit();
    }

    public void lvl1()
    {
        SceneManager.LoadScene("SampleScene");

    }
}
