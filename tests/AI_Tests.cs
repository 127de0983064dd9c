/*
 * Checks the enemy and companion behaviours by stepping the frame loop and reading back positions,
 * states, health and the NavMeshAgent's stored destination. xUnit makes a fresh instance for each
 * test, so Engine.Reset followed by Scene_Builder.stage gives every test a new scene and the
 * player it returns. Time moves only through Engine.Run and Engine.Frame, so each assertion sees
 * the state after exactly the steps before it.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The zombies, the civilian companion and the trail follower.
public class AI_Tests
{
    readonly isometric_player player;

    public AI_Tests()
    {
        Engine.Reset();
        player = Scene_Builder.stage();
    }

    [Fact]
    public void a_zombie_idles_then_chases_attacks_and_turns_to_the_player()
    {
        basic_zombie zombie = Scene_Builder.zombie(new Vector3(0, 0, 8));
        isometric_player body = zombie.GetComponent<isometric_player>();
        // At z 8 the zombie must stay neutral and unmoved with a range of 5, the z check holding
        // to two decimal places; raising the range to 10 then starts the chase.
        zombie.aggro_range = 5;
        Engine.Run(0.5f);
        Assert.Equal((int)basic_zombie.ai_states.neutral, zombie.ai_state);
        Assert.Equal(8, zombie.transform.position.z, 2);

        zombie.aggro_range = 10;
        Engine.Run(0.5f);
        Assert.True(zombie.transform.position.z < 7.5f, "chases the player");
        // The stub agent only stores what it is given, so this reads the target the zombie chose,
        // expected within 0.01 of the player.
        Assert.True(Vector3.Distance(player.transform.position, zombie.GetComponent<NavMeshAgent>().destination) < 0.01f);

        // Facing it along +x first means the later forward check passes only if the zombie turns
        // back toward the player by itself.
        zombie.transform.rotation = Quaternion.Euler(0, 90, 0);
        bool attacked = false;
        for (int i = 0; i < 300 && !attacked; i++)
        {
            Engine.Frame();
            attacked = body.state == (int)isometric_player.player_states.attacking;
        }
        Assert.True(attacked);
        Assert.True(zombie.player_distance <= zombie.attack_distance + 0.1f);
        Engine.Run(0.3f);
        Assert.True(zombie.transform.forward.z < -0.9f, "faces the player");
    }

    [Fact]
    public void a_charge_zombie_jumps_only_when_the_player_is_higher()
    {
        isometric_player body = Scene_Builder.ai_character("Charger", "Enemy", new Vector3(0, 0, 6), "Player");
        Charge_Zombie zombie = body.gameObject.AddComponent<Charge_Zombie>();
        zombie.type = 1;
        zombie.aggro_range = 10;
        zombie.attack_distance = 1.5f;
        Engine.Run(0.5f);
        Assert.True(zombie.transform.position.z < 5.5f, "chases the player");
        Assert.Equal(0, zombie.transform.position.y, 2);

        // With its centre at y 1.5 and a height of 1 the roof reaches y 2, where the player is
        // then put, so the player stands above the charger.
        Scene_Builder.box("Roof", new Vector3(0, 1.5f, 0), new Vector3(2, 1, 2), false);
        player.transform.position = new Vector3(0, 2, 0);
        Engine.Run(0.2f);
        Assert.True(zombie.transform.position.y > 0.5f, "jumps");
    }

    [Fact]
    public void a_civilian_follows_fights_rides_along_and_its_death_kills_the_player()
    {
        isometric_player body = Scene_Builder.ai_character("Civilian", "Civilian", new Vector3(0, 0, -8), "Enemy");
        NavMeshAgent agent = body.GetComponent<NavMeshAgent>();
        Civilian_AI civilian = body.gameObject.AddComponent<Civilian_AI>();
        civilian.type = 1;
        civilian.aggro_range = 20;
        civilian.attack_distance = 2;
        Engine.Run(0.5f);
        Assert.True(agent.enabled, "paths beyond max_follow_range");
        Assert.True(Vector3.Distance(player.transform.position, agent.destination) < 0.01f);
        Assert.True(civilian.transform.position.z > -7.5f, "follows the player");

        GameObject enemy = Scene_Builder.character("Enemy", "Enemy", civilian.transform.position + Vector3.right, "Player").gameObject;
        Engine.Frame();
        Assert.True(body.normal_attack_held);
        Engine.Frame();
        Assert.True(body.weapon.active);
        // Destroy only queues the enemy; the frame that follows removes it before the vehicle
        // checks begin.
        Object.Destroy(enemy);
        Engine.Frame();

        // into and out of the vehicle with the player
        player.state = (int)isometric_player.player_states.vehicle;
        // The frames alternate: once the player's state changes, normal_attack is expected true,
        // and once the civilian's state is set to match, false again, both on entering and on
        // leaving.
        Engine.Frame();
        Assert.True(body.normal_attack);
        body.state = (int)isometric_player.player_states.vehicle;
        Engine.Frame();
        Assert.False(body.normal_attack);
        player.state = (int)isometric_player.player_states.grounded;
        Engine.Frame();
        Assert.True(body.normal_attack);
        body.state = (int)isometric_player.player_states.grounded;
        Engine.Frame();
        Assert.False(body.normal_attack);

        body.health = 0;
        Engine.Run(0.1f);
        Assert.Equal(0, player.health);
        Assert.False(agent.enabled);
    }

    [Fact]
    public void a_trail_follower_walks_the_leaders_path_behind_it()
    {
        GameObject follower = new GameObject("Civilian");
        GameObject leader = new GameObject("Leader");
        civillianFollow trail = leader.AddComponent<civillianFollow>();
        trail.followingMe = follower;
        // The leader moves 0.1 along x each frame and ends at x 5, so with followDistance 1 the
        // follower is expected about one unit back, near x 4.
        trail.followDistance = 1;
        trail.speed = 10;
        for (int i = 1; i <= 50; i++)
        {
            leader.transform.position = new Vector3(i * 0.1f, 0, 0);
            Engine.Frame();
        }
        Assert.InRange(follower.transform.position.x, 3.5f, 4.5f);
        Assert.Equal(0, follower.transform.position.z);

        // a leader that waits near the follower leaves no backlog to replay
        Engine.Run(1);
        // The second leg ends at x 10, so the same one-unit gap should put the follower near x 9
        // after the one-second wait.
        for (int i = 1; i <= 50; i++)
        {
            leader.transform.position = new Vector3(5 + i * 0.1f, 0, 0);
            Engine.Frame();
        }
        Assert.InRange(follower.transform.position.x, 8.5f, 9.5f);
    }
}
