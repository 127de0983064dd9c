/*
 * Covers world objects that act on the staged player: a driver_seat locked by a key count, and the
 * player's melee hitbox. It also checks a Shotgun_Spread shot that fans Bullet objects and a
 * Spawner that releases enemies in timed steps. Last is a Kill_Box that removes enemies entering
 * it, fades the screen and either moves the player to a respawn point or loads a room by build
 * index. Live objects are counted by tag, so each prefab is tagged before use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The vehicle seat, weapons and shots, the spawner and the kill box.
public class World_Tests
{
    readonly isometric_player player;

    public World_Tests()
    {
        Engine.Reset();
        player = Scene_Builder.stage();
    }

    [Fact]
    public void a_locked_seat_opens_with_its_keys_then_takes_and_lets_out_the_player()
    {
        GameObject car = Scene_Builder.box("Car", new Vector3(0, 1, 0), new Vector3(3, 2, 3), true);
        driver_seat seat = car.AddComponent<driver_seat>();
        // Two keys lock the seat; until decrement_key_amount has run twice, an attack press near
        // it must not change the player's state to 6.
        seat.keys_required = 2;
        seat.driver_point = Scene_Builder.child(car, "Driver", new Vector3(0, 0.5f, 0)).transform;
        seat.exit_point = Scene_Builder.child(car, "Exit", new Vector3(4, -1, 0)).transform;
        Engine.Frame();

        Scene_Builder.press("Normal Attack");
        Engine.Run(0.1f);
        Assert.NotEqual(6, player.state);

        seat.decrement_key_amount();
        seat.decrement_key_amount();
        Engine.Frame();
        Assert.Equal(0, seat.keys_required);
        Scene_Builder.press("Normal Attack");
        // Once unlocked, the same press sets state 6, disables rend, sets rb.isKinematic and snaps
        // the player to driver_point.
        Assert.Equal(6, player.state);
        Assert.False(player.rend.enabled);
        Assert.True(player.rb.isKinematic);
        Assert.Equal(seat.driver_point.position, player.transform.position);

        // a press inside the grace period keeps the player in
        Engine.Frame();
        Scene_Builder.press("Normal Attack");
        Assert.Equal(6, player.state);

        // After 0.5 s a press lets the player out at exit_point, grounded, with rend enabled and
        // rb no longer kinematic.
        Engine.Run(0.5f);
        Scene_Builder.press("Normal Attack");
        Assert.Equal((int)isometric_player.player_states.grounded, player.state);
        Assert.True(player.rend.enabled);
        Assert.False(player.rb.isKinematic);
        Assert.Equal(seat.exit_point.position, player.transform.position);
    }

    [Fact]
    public void a_melee_weapon_is_live_while_active_and_a_ranged_one_fires_fanned_bullets()
    {
        // weapon_active_true and weapon_active_false show and hide the melee hitbox, seen on the
        // next frame.
        player.weapon_active_true();
        Engine.Frame();
        Assert.True(player.weapon.hitbox.activeSelf);
        player.weapon_active_false();
        Engine.Frame();
        Assert.False(player.weapon.hitbox.activeSelf);

        GameObject bullet = Engine.Prefab("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<Bullet>().life_line = 1.5f;
        GameObject shotgun = Engine.Prefab("Shotgun");
        shotgun.tag = "Shotgun";
        Shotgun_Spread spread = shotgun.AddComponent<Shotgun_Spread>();
        spread.bullet = bullet;
        // With shot_count 3 the bullets are expected at yaws 0, 20 and 40, twenty degrees apart.
        spread.shot_count = 3;
        // With melee_weapon off, the attack button fires weapon.shot instead.
        player.weapon.melee_weapon = false;
        player.weapon.shot = shotgun;

        // held for 0.6 s: fires at once and again after fire_interval
        Input.SetButton("Normal Attack", true);
        Engine.Run(0.1f);
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.Equal(3, bullets.Length);
        Assert.Equal(new[] { 0f, 20f, 40f }, System.Array.ConvertAll(bullets, b => (float)System.Math.Round(b.transform.rotation.eulerAngles.y)));
        Assert.All(bullets, b => Assert.True(Vector3.Distance(b.transform.position, player.transform.position) > 1, "flies forward"));
        Engine.Run(0.5f);
        Input.SetButton("Normal Attack", false);
        Engine.Run(0.5f);
        // Two volleys of three make six bullets, and no Shotgun-tagged object is left after
        // firing.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Bullet").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shotgun"));

        // With life_line 1.5, every bullet has outlived it by the end of this run, since both
        // volleys fired within the first 0.6 s.
        Engine.Run(1.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void a_spawner_spawns_one_then_the_rest_after_set_active_and_starts_over()
    {
        GameObject enemy = Engine.Prefab("Enemy");
        enemy.tag = "Enemy";
        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        // Three entries of one prefab. With spwan_speed 0.5, one enemy appears without set_active,
        // and the rest wait for it.
        spawner.enemies = new List<GameObject> { enemy, enemy, enemy };
        spawner.spwan_speed = 0.5f;
        Engine.Run(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));

        // After set_active, two enemies exist at 0.6 s and three by 2.6 s, after which active is
        // false.
        spawner.set_active();
        Engine.Run(0.6f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Engine.Run(2);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.False(spawner.active);

        // Calling set_active again goes through the whole list once more, bringing the count to
        // six.
        spawner.set_active();
        Engine.Run(2);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    /// <summary>
    /// The pit spans x 8 to 12 and reacts to the Player tag; room_index 1 is the build index used
    /// when it loads a room.
    /// </summary>
    static Kill_Box kill_box()
    {
        Kill_Box box = Scene_Builder.box("Pit", new Vector3(10, 1, 0), new Vector3(4, 2, 4), true).AddComponent<Kill_Box>();
        box.tag_list.Add("Player");
        box.room_index = 1;
        return box;
    }

    [Fact]
    public void a_kill_box_fades_out_respawns_the_player_fades_in_and_destroys_enemies()
    {
        fade_to_black fade = Scene_Builder.fade();
        Kill_Box box = kill_box();
        box.respawn_point = new GameObject("Respawn");
        box.respawn_point.transform.position = new Vector3(0, 0, -5);
        isometric_player enemy = Scene_Builder.character("Enemy", "Enemy", new Vector3(11, 0, 0), "Player");
        Engine.Frame();
        // The enemy at x=11 starts inside the pit and is destroyed on the first frame.
        Assert.True(enemy == null);

        player.transform.position = new Vector3(10, 0, 0);
        // After 0.3 s in the pit the screen is fading, with alpha above 0.4. By 0.6 s the player
        // is at the respawn point and fade is off, and 0.6 s later alpha is back to 0.
        Engine.Run(0.3f);
        Assert.True(fade.fade);
        Assert.True(fade.GetComponent<Image>().color.a > 0.4f);

        Engine.Run(0.3f);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -5), player.transform.position) < 0.01f);
        Assert.False(fade.fade);
        Engine.Run(0.6f);
        Assert.Equal(0, fade.GetComponent<Image>().color.a);
    }

    [Fact]
    public void a_kill_box_without_a_respawn_point_or_set_to_restart_loads_its_room()
    {
        Scene_Builder.fade();
        // In this build list SampleScene is index 1 and lvl2 is index 2, matching the room_index
        // values used below.
        SceneManager.scenesInBuild.Clear();
        SceneManager.scenesInBuild.AddRange(new[] { "Title", "SampleScene", "lvl2" });
        SceneManager.LoadScene(0);
        Kill_Box box = kill_box();
        // With no respawn point, the pit loads room_index 1.
        player.transform.position = new Vector3(10, 0, 0);
        Engine.Run(0.6f);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);

        SceneManager.LoadScene(0);
        // With a respawn point added and room_index 2, the player still in the pit makes it load
        // lvl2, and the player stays at x=10 instead of moving to the respawn point.
        box.respawn_point = new GameObject("Respawn");
        box.room_index = 2;
        Engine.Run(0.6f);
        Assert.Equal("lvl2", SceneManager.GetActiveScene().name);
        Assert.Equal(10, player.transform.position.x, 1);
    }
}
