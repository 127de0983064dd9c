/*
 * Drives isometric_player with scripted Input axes and buttons and checks what it does with them.
 * The tests cover walking relative to the camera, facing by stick or mouse, a held jump and one
 * air jump, attack triggers with a buffered combo and charge, evading with its invincibility,
 * recovery after damage, and death at zero health. Animation events are called by hand where a
 * clip would call them, and each test runs on a player that has already had one frame.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Player control, fed by Input.
public class Player_Tests
{
    readonly isometric_player player;

    public Player_Tests()
    {
        Engine.Reset();
        player = Scene_Builder.stage();
        // One frame lets the player start before any input is set.
        Engine.Frame();
    }

    [Fact]
    public void walks_relative_to_the_camera_and_faces_the_right_stick_or_the_mouse()
    {
        // the camera looks along +x, so forward input walks along +x
        Object.FindObjectOfType<isometric_camera>().transform.rotation = Quaternion.Euler(45, 90, 0);
        // Vertical 1 for 0.5 s is expected to move it about 2 units along x, near 4 units a
        // second, with no drift on z.
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.5f);
        Assert.InRange(player.transform.position.x, 1.5f, 2.5f);
        Assert.InRange(player.transform.position.z, -0.1f, 0.1f);

        // the stick's right is the camera's right, -z here
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("PS4 Right Xaxis", 1);
        Engine.Run(2);
        // Two seconds of right-stick input is enough for its forward to turn almost fully to -z.
        Assert.True(player.transform.forward.z < -0.9f);

        // the mouse at the screen's right edge turns the player to the camera's right
        Input.SetAxis("PS4 Right Xaxis", 0);
        // With the camera now looking along +z, its right is +x, so the mouse on the right turns
        // the player to +x.
        Object.FindObjectOfType<isometric_camera>().transform.rotation = Quaternion.Euler(45, 0, 0);
        player.mouse_control = true;
        Input.mousePosition = new Vector3(1920, 540, 0);
        Engine.Run(0.1f);
        Assert.True(player.transform.forward.x > 0.9f);
    }

    [Fact]
    public void jumps_once_more_in_the_air_longer_while_held_and_lands()
    {
        // jumpTime 0.2 bounds how long a held jump keeps its power; 0.16 s is inside it, so
        // vertical speed stays above 9.5.
        player.jumpTime = 0.2f;
        Input.SetButton("Jump", true);
        Engine.Run(0.16f);
        Assert.Equal((int)isometric_player.player_states.in_air, player.state);
        Assert.True(player.rb.velocity.y > 9.5f, "held jump keeps its power");

        Input.SetButton("Jump", false);
        // Releasing the button ends the boost, and after 0.1 s vertical speed has dropped below 9.
        Engine.Run(0.1f);
        Assert.True(player.rb.velocity.y < 9);

        // The first press in the air lifts speed above 9.5 again; a second press 0.1 s later must
        // not.
        Scene_Builder.press("Jump");
        Assert.True(player.rb.velocity.y > 9.5f, "one air jump");

        Engine.Run(0.1f);
        Scene_Builder.press("Jump");
        Assert.True(player.rb.velocity.y < 9.5f, "no second air jump");

        // In the air a strong attack sets only Strong Attack.
        Scene_Builder.press("Strong Attack");
        Assert.True(player.anim.GetBool("Strong Attack"), "strong air attack");
        Assert.False(player.anim.GetBool("Normal Attack"));

        // Within 3 s the player is expected to be back on the ground and in the grounded state.
        Engine.Run(3);
        Assert.True(player.is_grounded);
        Assert.Equal((int)isometric_player.player_states.grounded, player.state);
    }

    [Fact]
    public void attacks_set_the_triggers_buffer_a_combo_and_charge()
    {
        Scene_Builder.press("Normal Attack");
        Assert.True(player.anim.GetBool("Normal Attack"));

        // A strong press clears Normal Attack, so only one attack trigger is set at a time.
        Scene_Builder.press("Strong Attack");
        Assert.True(player.anim.GetBool("Strong Attack"));
        Assert.False(player.anim.GetBool("Normal Attack"));

        // the attack animation's events: a press inside the buffer window fires once the next
        // input is read
        player.attack_timer = 5;
        player.change_state((int)isometric_player.player_states.attacking);
        player.read_next_input_buffer();
        Scene_Builder.press("Normal Attack");
        // The buffered press sets no Combo until read_next_input runs and a frame passes.
        Assert.False(player.anim.GetBool("Combo"));
        player.read_next_input();
        Engine.Frame();
        Assert.True(player.anim.GetBool("Combo"));
        Assert.True(player.anim.GetBool("Normal Attack"));

        // holding the button replays the charge frame and charges up
        Input.SetButton("Strong Attack", true);
        Engine.Frame();
        // While Strong Attack is held, jump_to_frame(0.4) pins the animation at normalized time
        // 0.4, and charge_counter grows by about the 0.2 s held.
        player.jump_to_frame(0.4f);
        Engine.Run(0.2f);
        Assert.Equal(0.4f, player.anim.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Assert.InRange(player.charge_counter, 0.15f, 0.25f);
    }

    [Fact]
    public void evades_invincible_is_damaged_recovers_and_dies_at_zero_health()
    {
        // Dash sets Evade; the evading state is entered by hand, as the animation would.
        Scene_Builder.press("Dash");
        Assert.True(player.anim.GetBool("Evade"));
        player.change_state((int)isometric_player.player_states.evading);
        Engine.Frame();
        Assert.True(player.get_invincible());
        // The evade drives the player along z faster than 4.
        Assert.True(player.rb.velocity.z > 4, "evades forward");
        // Within 1 s the evade ends, but invincibility lasts a little longer and is off by 1.1 s.
        Engine.Run(1);
        Assert.NotEqual((int)isometric_player.player_states.evading, player.state);
        Engine.Run(0.1f);
        Assert.False(player.get_invincible());

        // a hit: damaged, then grounded after damaged_timer, invincible for invincible_timer
        player.state = (int)isometric_player.player_states.damaged;
        // Zeroing invincible_counter restarts the count. At 0.3 s the player is still damaged and
        // invincible, by 0.6 s it is grounded, and by 1.1 s it is no longer invincible.
        player.invincible_counter = 0;
        Engine.Run(0.3f);
        Assert.Equal((int)isometric_player.player_states.damaged, player.state);
        Assert.True(player.get_invincible());
        Engine.Run(0.3f);
        Assert.Equal((int)isometric_player.player_states.grounded, player.state);
        Engine.Run(0.5f);
        Assert.False(player.get_invincible());

        // With health 0, return_from_damaged leads to the dead state instead of grounded, and the
        // dead player's collider becomes a trigger while it stays invincible.
        player.health = 0;
        Engine.Frame();
        player.return_from_damaged();
        Engine.Frame();
        Assert.Equal((int)isometric_player.player_states.dead, player.state);
        Assert.True(player.col.isTrigger);
        Assert.True(player.get_invincible());
    }
}
