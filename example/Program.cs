using System;
using UnityEngine;

// Does the engine's part: builds one small scene in code, then runs its frames with scripted
// input and prints what happens.
isometric_player player = Scene_Builder.stage();
basic_zombie zombie = Scene_Builder.zombie(new Vector3(0, 0, 8));
isometric_player zombie_ip = zombie.GetComponent<isometric_player>();
zombie_ip.health = 2;

void report(string what)
{
    Console.WriteLine($"{Time.time,5:F2}s {what,-22} player {player.transform.position} state {(isometric_player.player_states)player.state} health {player.health}" +
        $" | zombie {zombie.transform.position} state {(isometric_player.player_states)zombie_ip.state} health {zombie_ip.health}");
}

// runs frames as the animator would play the attacks
void run(float seconds)
{
    for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
    {
        Engine.Frame();
        Scene_Builder.animate(player);
        Scene_Builder.animate(zombie_ip);
    }
}

run(0.1f);
report("start");

Input.SetAxis("Vertical", 1);
run(0.5f);
report("walked forward");
Console.WriteLine($"      running sound playing: {Audio_Manager.instance.is_playing("Player Running")}");

Input.SetAxis("Vertical", 0);
for (int i = 0; i < 6; i++)
{
    run(0.5f);
    report("zombie closes in");
}

for (int i = 0; i < 6 && zombie_ip.health > 0; i++)
{
    Scene_Builder.press("Normal Attack");
    run(1.2f);
    report("player attacks");
}

Console.WriteLine(zombie_ip.health <= 0 ? "The zombie is dead." : "The zombie still stands.");
