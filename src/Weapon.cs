using UnityEngine;

/// <summary>
/// The character's weapon. A melee weapon's hitbox is live while active; a ranged weapon fires
/// its shot from its own position and facing every fire_interval seconds while active.
/// </summary>
public class Weapon : MonoBehaviour
{
    public bool active;
    public bool melee_weapon = true;

    // melee: the Attack_box object
    public GameObject hitbox;

    // ranged: the shot prefab, such as a Shotgun_Spread or a Bullet
    public GameObject shot;
    public float fire_interval = 0.5f;
    private float fire_counter;

    // Update is called once per frame
    void Update()
    {
        if (melee_weapon)
        {
            hitbox.SetActive(active);
            return;
        }

        fire_counter -= Time.deltaTime;

        if (active && fire_counter <= 0)
        {
            Instantiate(shot, transform.position, transform.rotation);
            fire_counter = fire_interval;
        }
    }
}
