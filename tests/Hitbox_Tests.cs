/*
 * Places Attack_box hitboxes around the staged player and checks damage, tag filtering, knockback,
 * hit stop, screen shake and projectile handling through the frame loop. The trap helper gives a
 * static 2-unit trigger cube over the origin with damage 1 and force_speed 100, which the tests
 * then adjust. A landed hit shows as health going from 10 to 9.
 */
using UnityEngine;
using Xunit;

// Hitboxes (Attack_box).
public class Hitbox_Tests
{
    readonly isometric_player player;

    public Hitbox_Tests()
    {
        Engine.Reset();
        player = Scene_Builder.stage();
    }

    // a static hitbox around the origin
    static Attack_box trap()
    {
        Attack_box box = Scene_Builder.box("Trap", new Vector3(0, 1, 0), new Vector3(2, 2, 2), true).AddComponent<Attack_box>();
        box.static_object = true;
        box.damage = 1;
        box.force_speed = 100;
        return box;
    }

    [Fact]
    public void an_enemy_swing_hurts_pushes_and_gives_feedback()
    {
        // Turned 180 degrees, the brute at z 1.5 faces the player at the origin; 0.04 seconds lets
        // the hit land while the hit stop still holds time at 0.
        isometric_player brute = Scene_Builder.character("Brute", "Enemy", new Vector3(0, 0, 1.5f), "Player");
        brute.transform.rotation = Quaternion.Euler(0, 180, 0);
        Attack_box hitbox = brute.weapon.hitbox.GetComponent<Attack_box>();
        hitbox.hitstop = true;
        hitbox.screenshake = true;
        brute.weapon.active = true;
        Engine.Run(0.04f);

        Assert.Equal(9, player.health);
        Assert.Equal((int)isometric_player.player_states.damaged, player.state);
        Assert.True(player.anim.GetBool("Damaged"));
        Assert.True(Audio_Manager.instance.is_playing("Damaged"));
        Assert.Equal(0, Time.timeScale);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);

        // time runs again, and the player is pushed away from the brute
        Engine.Run(0.3f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.transform.position.z < -0.01f);
        // Health still at 9 shows that the 0.3 seconds after the first hit landed no second one.
        Assert.Equal(9, player.health);
    }

    [Fact]
    public void a_hitbox_hurts_only_its_tags_never_the_invincible_and_sends_projectiles_back()
    {
        isometric_player enemy = Scene_Builder.character("Enemy", "Enemy", new Vector3(0, 0, 0.5f), "Player");
        Engine.Frame();
        // The trap covers both the player and the enemy at z 0.5, yet only the player may lose
        // health, and not within the first 0.5 seconds.
        player.invincible_counter = 0;
        trap();
        Engine.Run(0.5f);
        Assert.Equal(10, player.health);

        Engine.Run(0.6f);
        Assert.Equal(9, player.health);
        Assert.Equal(10, enemy.health);

        // From z -3 at 10 units per second the shot's front face reaches the trap at z -1 after
        // about 0.15 seconds; its velocity should then be exactly reversed.
        GameObject shot = Scene_Builder.box("Shot", new Vector3(0, 1, -3), Vector3.one, false);
        shot.tag = "Projectile";
        Rigidbody body = shot.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, 10);
        Engine.Run(0.2f);
        Assert.Equal(-10, body.velocity.z);
    }

    [Fact]
    public void a_projectile_hitbox_is_removed_on_contact_with_its_effect()
    {
        // The prefab itself is not live, so the tag search at the end counts only spawned copies,
        // and exactly one must exist.
        GameObject effect = Engine.Prefab("Spark");
        effect.tag = "Effect";
        Attack_box bolt = trap();
        bolt.transform.position = new Vector3(0, 1, -3);
        bolt.delete_on_contact = true;
        bolt.effect_on_contact = true;
        bolt.effect = effect;
        Rigidbody body = bolt.gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, 10);
        Engine.Run(0.3f);

        Assert.Equal(9, player.health);
        // == treats a destroyed object as null, so this passes once the bolt's object is destroyed
        // even though the reference remains.
        Assert.True(bolt.gameObject == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Effect"));
    }

    [Fact]
    public void knockback_goes_away_from_kb_ref_or_along_the_hitbox_facing()
    {
        Attack_box box = trap();
        box.kb_ref = new GameObject("Push From").transform;
        box.kb_ref.position = new Vector3(-3, 0, 0);
        Engine.Run(0.3f);
        Assert.True(player.transform.position.x > 0.01f);

        // Turned 180 degrees the hitbox faces -z, so the push must go to negative z with x kept at
        // 0, ignoring kb_ref; the longer run allows a second hit, taking health to 8.
        box.direction_based = true;
        box.transform.rotation = Quaternion.Euler(0, 180, 0);
        player.transform.position = Vector3.zero;
        Engine.Run(1.5f);
        Assert.Equal(8, player.health);
        Assert.True(player.transform.position.z < -0.01f);
        Assert.InRange(player.transform.position.x, -0.01f, 0.01f);
    }

    [Fact]
    public void a_dead_owners_hitbox_stays_off_when_off_on_damaged_is_set()
    {
        // The brute starts out of reach at z 5, is killed with its weapon on, and only then moved
        // to z 1.5, where a working hitbox would hit the player.
        isometric_player brute = Scene_Builder.character("Brute", "Enemy", new Vector3(0, 0, 5), "Player");
        brute.transform.rotation = Quaternion.Euler(0, 180, 0);
        brute.weapon.hitbox.GetComponent<Attack_box>().off_on_damaged = true;
        brute.weapon_active_true();
        Engine.Run(0.1f);
        brute.health = 0;
        Engine.Run(0.1f);
        brute.transform.position = new Vector3(0, 0, 1.5f);
        Engine.Run(0.5f);

        Assert.False(brute.weapon.hitbox.GetComponent<Collider>().enabled);
        Assert.Equal(10, player.health);
    }
}
