/*
 * Checks level scripts against what they leave in the world. A crusher volume removes crate- and
 * obstruction-tagged bodies and keeps untagged ones. The rooftop objective reveals the
 * Arrow-tagged object only once the last enemy is destroyed, and a roof volume switches from
 * lvl5_part1 to lvl5_part2 when the player enters it. The tests also check that Simple_Trigger and
 * Simple_Collide_Trigger respond only to the player and that cloudMovment spins at a fixed rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rooftop objective, the simple triggers and the clouds.
public class Level_Tests
{
    /// <summary>
    /// The staged player; tests walk it into volumes by setting its position directly.
    /// </summary>
    readonly isometric_player player;

    public Level_Tests()
    {
        // Reset is called before stage, so the player this test uses is created after the reset
        // rather than cleared by it.
        Engine.Reset();
        player = Scene_Builder.stage();
    }

    /// <summary>
    /// Builds a non-trigger unit box with the given tag and a Rigidbody whose gravity is off, so it
    /// stays where it was placed and only its tag sets it apart.
    /// </summary>
    static GameObject body(string name, string tag, Vector3 position)
    {
        GameObject obj = Scene_Builder.box(name, position, Vector3.one, false);
        obj.tag = tag;
        obj.AddComponent<Rigidbody>().useGravity = false;
        return obj;
    }

    [Fact]
    public void clearing_the_crates_and_enemies_shows_the_arrow_and_the_roof_loads_the_next_part()
    {
        GameObject arrow = new GameObject("Arrow");
        arrow.tag = "Arrow";
        new GameObject("Objective").AddComponent<ClearPathTo_Rooftop>();
        // The crusher is 4 wide and centred at x=10, spanning x 8 to 12, so the crate at 10, the
        // wreck at 11 and the bystander at 9 all overlap it; only their tags decide which are
        // removed.
        Scene_Builder.box("Crusher", new Vector3(10, 1, 0), new Vector3(4, 2, 4), true).AddComponent<Destroy_Crates>();
        GameObject crate = body("Crate", "Crate", new Vector3(10, 1, 0));
        GameObject wreck = body("Wreck", "Obstruction", new Vector3(11, 1, 0));
        GameObject zombie = body("Zombie", "Enemy", new Vector3(-10, 1, 0));
        GameObject bystander = body("Bystander", "Untagged", new Vector3(9, 1, 0));
        Engine.Frame();
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(crate == null);
        Assert.True(wreck == null);
        Assert.True(bystander != null);
        Engine.Frame();
        // The zombie is still alive, so the arrow must stay hidden.
        Assert.False(arrow.activeSelf);

        Object.Destroy(zombie);
        Engine.Run(0.1f);
        // Within 0.1 s of the last Enemy-tagged object being destroyed, the arrow is shown.
        Assert.True(arrow.activeSelf);

        SceneManager.LoadScene("lvl5_part1");
        // The roof box spans x -6 to -4, and the player is outside it, so the first frame must
        // leave lvl5_part1 active.
        Scene_Builder.box("Roof", new Vector3(-5, 1, 0), new Vector3(2, 2, 2), true).AddComponent<MoveTo_Rooftop>();
        Engine.Frame();
        Assert.Equal("lvl5_part1", SceneManager.GetActiveScene().name);
        // At x=-5 the player is inside the roof box, and the next frame is expected to load
        // lvl5_part2.
        player.transform.position = new Vector3(-5, 0, 0);
        Engine.Frame();
        Assert.Equal("lvl5_part2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void triggers_and_colliders_invoke_their_event_for_the_player_tag_only()
    {
        Simple_Trigger trigger = Scene_Builder.box("Trigger", new Vector3(5, 1, 0), new Vector3(2, 2, 2), true).AddComponent<Simple_Trigger>();
        Simple_Collide_Trigger wall = Scene_Builder.box("Wall", new Vector3(-5, 1, 0), new Vector3(1, 2, 1), false).AddComponent<Simple_Collide_Trigger>();
        int entered = 0, collided = 0;
        trigger.onTriggerEnter.AddListener(() => entered++);
        wall.onCollideEnter.AddListener(() => collided++);
        // The Enemy-tagged stranger starts inside the trigger and is then moved against the wall,
        // so both volumes see a non-player contact.
        GameObject stranger = body("Stranger", "Enemy", new Vector3(5, 1, 0));
        Engine.Run(0.1f);
        stranger.transform.position = new Vector3(-4, 1, 0);
        Engine.Run(0.1f);
        Assert.Equal(0, entered);
        Assert.Equal(0, collided);

        // Driving the player through the same two spots must raise each counter exactly once.
        player.transform.position = new Vector3(5, 0, 0);
        Engine.Run(0.1f);
        player.transform.position = new Vector3(-4, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal(1, entered);
        Assert.Equal(1, collided);
    }

    [Fact]
    public void clouds_spin_about_y_at_six_times_their_speed_a_second()
    {
        cloudMovment clouds = new GameObject("Clouds").AddComponent<cloudMovment>();
        clouds.speed = 2;
        // At speed 2, one second of run turns the clouds 2 × 6 = 12 degrees about y, compared to
        // one decimal place.
        Engine.Run(1);
        Assert.Equal(12, clouds.transform.localEulerAngles.y, 1);
    }
}
