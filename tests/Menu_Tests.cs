/*
 * Exercises the menu scripts. It covers Menu_Object page changes by button, animation event or
 * Escape, and the pause page's hold on Time.timeScale and its UnityEvent. It also checks
 * Death_Menu and Level4Trigger swapping the visible menu, Scene_Manager and manager buttons
 * loading scenes by name or index, three quit paths, and DelayActivate's timed loading screen. The
 * constructor rebuilds the build scene list in a fixed order, because index loads and expected
 * names depend on it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Menu pages, end screens, scene loading and quitting, the loading screen.
public class Menu_Tests
{
    public Menu_Tests()
    {
        Engine.Reset();
        SceneManager.scenesInBuild.Clear();
        // Title is index 0 here, so Load_Level(3) is expected to land on lvl2, the fourth entry.
        SceneManager.scenesInBuild.AddRange(new[] { "Title", "LevelSelect", "SampleScene", "lvl2", "lvl3", "lvl4", "lvl5_part1", "lvl5_part2" });
    }

    /// <summary>
    /// The Animator is added before Menu_Object so it already exists when the page script is
    /// attached; the tests read its Next_Menu and Invoke_Event bools.
    /// </summary>
    static Menu_Object page(string name, GameObject prev_menu)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent<Animator>();
        Menu_Object menu = obj.AddComponent<Menu_Object>();
        menu.prev_menu = prev_menu;
        return menu;
    }

    [Fact]
    public void menu_pages_go_next_and_back_by_button_escape_or_animation()
    {
        Menu_Object title = page("Title", null);
        Menu_Object options = page("Options", title.gameObject);
        // Options starts hidden, as a page not yet reached.
        options.gameObject.SetActive(false);
        Engine.Frame();

        // an animated page sets its trigger; the animation's event shows the next page
        title.animation = true;
        // With animation on, next_menu_trigger only sets Next_Menu; the switch waits for
        // anim_end_next, which the clip's event would call.
        title.next_menu_trigger(options.gameObject);
        Assert.True(title.GetComponent<Animator>().GetBool("Next_Menu"));
        title.anim_end_next();
        Assert.True(options.gameObject.activeSelf);
        Assert.False(title.gameObject.activeSelf);

        // previous_menu reshows prev_menu, here the title page, and hides options.
        options.previous_menu();
        Assert.True(title.gameObject.activeSelf);
        Assert.False(options.gameObject.activeSelf);

        // a page without animation shows the next page at once
        title.animation = false;
        title.next_menu_trigger(options.gameObject);
        Assert.True(options.gameObject.activeSelf);
        Assert.False(title.gameObject.activeSelf);
        options.previous_menu();

        // Escape goes back, but not while the page is set inactive
        title.anim_end_next();
        // While set inactive, the page ignores Escape and stays open; set_active_true restores the
        // key.
        options.set_active_false();
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(options.gameObject.activeSelf);
        options.set_active_true();
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Assert.True(title.gameObject.activeSelf);
        Assert.False(options.gameObject.activeSelf);
    }

    [Fact]
    public void a_pause_page_freezes_time_until_it_closes_and_buttons_invoke_events()
    {
        GameObject hud = new GameObject("HUD");
        Menu_Object pause = page("Pause", hud);
        // Marks the page as one that stops time while it is open.
        pause.pause = true;
        pause.gameObject.SetActive(false);
        Engine.Frame();

        // The HUD is hidden and the pause page opened by hand. After a short run timeScale reads
        // 0, and previous_menu puts it back to 1 and shows the HUD again.
        hud.SetActive(false);
        pause.gameObject.SetActive(true);
        Engine.Run(0.1f);
        Assert.Equal(0, Time.timeScale);
        pause.previous_menu();
        Assert.Equal(1, Time.timeScale);
        Assert.True(hud.activeSelf);

        int invoked = 0;
        pause.u_event.AddListener(() => invoked++);
        // Without animation event_trigger invokes u_event at once; with animation it only sets
        // Invoke_Event, and invoke_event, the clip's event, does the call.
        pause.event_trigger();
        Assert.Equal(1, invoked);
        pause.animation = true;
        pause.event_trigger();
        Assert.True(pause.GetComponent<Animator>().GetBool("Invoke_Event"));
        pause.invoke_event();
        Assert.Equal(2, invoked);
    }

    [Fact]
    public void death_swaps_in_the_death_menu_and_the_level4_goal_shows_the_win_menu()
    {
        isometric_player player = Scene_Builder.stage();
        GameObject normal = new GameObject("Normal Menu"), death = new GameObject("Death Menu"), win = new GameObject("Win Menu");
        Death_Menu death_menu = new GameObject("Death").AddComponent<Death_Menu>();
        death_menu.death_menu = death;
        death_menu.normal_menu = normal;
        death_menu.ip = player;
        win.SetActive(false);
        // The goal box spans x 4 to 6, so moving the player to x=5 enters it.
        Level4Trigger goal = Scene_Builder.box("Goal", new Vector3(5, 1, 0), new Vector3(2, 2, 2), true).AddComponent<Level4Trigger>();
        goal.win_menu = win;
        goal.normal_menu = normal;
        int invoked = 0;
        goal.onTriggerEnter.AddListener(() => invoked++);
        Engine.Frame();
        // The death menu object starts active, and one frame with the player alive is expected to
        // hide it.
        Assert.False(death.activeSelf);

        player.transform.position = new Vector3(5, 0, 0);
        Engine.Frame();
        // Entering the goal shows win, hides normal and invokes onTriggerEnter once.
        Assert.True(win.activeSelf);
        Assert.False(normal.activeSelf);
        Assert.Equal(1, invoked);

        // normal is reshown so the death swap can be seen hiding it again; health 0 is enough for
        // Death_Menu to act on the next frame.
        normal.SetActive(true);
        player.health = 0;
        Engine.Frame();
        Assert.True(death.activeSelf);
        Assert.False(normal.activeSelf);
    }

    [Fact]
    public void scene_buttons_load_their_scenes_and_quit()
    {
        // manager.RestartGame is expected to load this stored name, lvl4, not the active scene.
        PlayerPrefs.SetString("lastLoadedScene", "lvl4");
        SceneManager.LoadScene("lvl3");
        GameObject menu = new GameObject("Menu");
        Scene_Manager scenes = menu.AddComponent<Scene_Manager>();
        scenes.menu = menu;
        manager other = menu.AddComponent<manager>();
        Button quit_button = menu.AddComponent<Button>();
        menu.AddComponent<Quit>();
        // One frame starts the components while lvl3 is active; restart_scene later reloads lvl3,
        // even after the button loop has loaded other scenes.
        Engine.Frame();
        int quits = 0;
        Application.quitting += () => quits++;

        // Each pair is a button action and the scene it must leave active; loadcurrentscene
        // follows Load_Level(3), so it reloads lvl2.
        var buttons = new List<(System.Action, string)>
        {
            (scenes.Level_Select_Button, "LevelSelect"), (scenes.Load_GameTitle, "Title"), (scenes.Load_Lvl_1, "SampleScene"),
            (scenes.Load_Lvl_2, "lvl2"), (scenes.Load_Lvl_3, "lvl3"), (scenes.Load_Lvl_4, "lvl4"),
            (scenes.Load_Lvl_5_part1, "lvl5_part1"), (scenes.Load_Lvl_5_part2, "lvl5_part2"), (() => scenes.Load_Level(3), "lvl2"),
            (other.loadcurrentscene, "lvl2"), (other.RestartGame, "lvl4"), (other.GameMenu, "Title"), (other.lvl1, "SampleScene"),
        };
        foreach (var (click, scene) in buttons)
        {
            click();
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }

        // timeScale 0, as if paused: restart_scene must put it back to 1 and hide the menu object.
        Time.timeScale = 0;
        scenes.restart_scene();
        Assert.Equal("lvl3", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.activeSelf);

        // Scene_Manager.Quit, manager.GameQuit and a click on the Button that shares its
        // GameObject with Quit each raise Application.quitting once, three in all.
        scenes.Quit();
        other.GameQuit();
        quit_button.onClick.Invoke();
        Assert.Equal(3, quits);
    }

    [Fact]
    public void the_loading_screen_shows_the_level_name_then_loads_the_level()
    {
        // DelayActivate reads the name to show and the scene to load from these two keys.
        PlayerPrefs.SetString("levelName", "The Docks");
        PlayerPrefs.SetString("level", "lvl2");
        SceneManager.LoadScene("Title");
        Text text = new GameObject("Loading").AddComponent<Text>();
        DelayActivate loading = text.gameObject.AddComponent<DelayActivate>();
        loading.text = text;
        // Text shows after 1 s and the level loads after 2 s. At 0.9 s the text is still off, at
        // 1.1 s it reads The Docks with Title active, and at 2.1 s lvl2 has loaded.
        loading.delayForText = 1;
        loading.delayForLevelLoad = 2;
        Engine.Run(0.9f);
        Assert.False(text.enabled);

        Engine.Run(0.2f);
        Assert.True(text.enabled);
        Assert.Equal("The Docks", text.text);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);

        Engine.Run(1);
        Assert.Equal("lvl2", SceneManager.GetActiveScene().name);
    }
}
