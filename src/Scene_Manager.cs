/*
 * Public scene-loading methods, mostly by fixed scene name, for UI events to call. Start records
 * the build index of the active scene so that restart_scene can reload it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Manager : MonoBehaviour
{
    public int current_room_index;
    public GameObject menu;
    // Start is called before the first frame update
    void Start()
    {
        current_room_index = SceneManager.GetActiveScene().buildIndex;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Hides menu and sets Time.timeScale back to 1 before reloading, because a pause may have set
    /// it to 0 and the time scale is global, so it carries over into the loaded scene.
    /// </summary>
    public void restart_scene()
    {
        menu.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene(current_room_index);
    }

    public void Level_Select_Button()
    {
        SceneManager.LoadScene("LevelSelect");
    }
    public void Load_GameTitle()
    {
        SceneManager.LoadScene("Title");
    }

    public void Load_Lvl_1()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void Load_Lvl_2()
    {
        SceneManager.LoadScene("lvl2");
    }

    public void Load_Lvl_3()
    {
        SceneManager.LoadScene("lvl3");
    }

    public void Load_Lvl_4()
    {
        SceneManager.LoadScene("lvl4");
    }

    public void Load_Lvl_5_part1()
    {
        SceneManager.LoadScene("lvl5_part1");
    }

    public void Load_Lvl_5_part2()
    {
        SceneManager.LoadScene("lvl5_part2");
    }

    /// <summary>
    /// index is a build index from the Build Settings list, not a scene name.
    /// </summary>
    public void Load_Level(int index)
    {
        SceneManager.LoadScene(index);
    }


    public void Quit()
    {
        Application.Quit();
    }
}
