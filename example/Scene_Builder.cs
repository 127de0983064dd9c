using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the parts of a scene in code, as a scene file would hold them: the example's scene,
/// and the tests' small scenes.
/// </summary>
public static class Scene_Builder
{
    public const int ground_layer = 8;

    public static GameObject box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        BoxCollider col = obj.AddComponent<BoxCollider>();
        col.size = size;
        col.isTrigger = trigger;
        return obj;
    }

    public static GameObject child(GameObject parent, string name, Vector3 local_position)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        obj.transform.localPosition = local_position;
        obj.transform.localRotation = Quaternion.identity;
        return obj;
    }

    // ground whose top is at y 0
    public static GameObject ground()
    {
        GameObject obj = box("Ground", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), false);
        obj.layer = ground_layer;
        return obj;
    }

    // the follow rig, looking down at 45 degrees, with the main camera on it as a child
    public static isometric_camera camera_rig(Transform target)
    {
        GameObject rig = new GameObject("Camera Rig");
        rig.transform.rotation = Quaternion.Euler(45, 0, 0);
        isometric_camera follow = rig.AddComponent<isometric_camera>();
        follow.player = target;
        follow.distance = 20;

        GameObject cam = child(rig, "Main Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<ScreenShake>();
        return follow;
    }

    public static Audio_Manager audio_manager()
    {
        GameObject obj = new GameObject("Audio_Manager");
        Audio_Manager manager = obj.AddComponent<Audio_Manager>();
        manager.sounds = new[]
        {
            child(obj, "Damaged", Vector3.zero).AddComponent<AudioSource>(),
            child(obj, "Player Running", Vector3.zero).AddComponent<AudioSource>(),
        };
        return manager;
    }

    public static fade_to_black fade()
    {
        GameObject obj = new GameObject("Fade");
        obj.AddComponent<Image>();
        return obj.AddComponent<fade_to_black>();
    }

    // ground, the player at the origin with the camera rig following it, the audio manager and
    // the hit stop
    public static isometric_player stage()
    {
        ground();
        isometric_player ip = player(Vector3.zero);
        camera_rig(ip.transform);
        audio_manager();
        new GameObject("Hit_Stop").AddComponent<Hit_Stop>();
        return ip;
    }

    // a character standing at position with its melee weapon, whose hitbox hurts damage_tag
    public static isometric_player character(string name, string tag, Vector3 position, string damage_tag)
    {
        GameObject body = new GameObject(name);
        body.tag = tag;
        body.transform.position = position;
        body.AddComponent<Rigidbody>();
        BoxCollider col = body.AddComponent<BoxCollider>();
        col.center = new Vector3(0, 1, 0);
        col.size = new Vector3(1, 2, 1);
        body.AddComponent<Animator>();
        body.AddComponent<MeshRenderer>();

        GameObject hitbox = child(body, "Hitbox", new Vector3(0, 1, 1));
        hitbox.SetActive(false);
        BoxCollider hit_col = hitbox.AddComponent<BoxCollider>();
        hit_col.isTrigger = true;
        hit_col.size = new Vector3(1.5f, 2, 1.5f);
        Attack_box attack = hitbox.AddComponent<Attack_box>();
        attack.damage_tag = damage_tag;
        attack.damage = 1;
        attack.force_speed = 100;

        Weapon weapon = body.AddComponent<Weapon>();
        weapon.hitbox = hitbox;

        isometric_player ip = body.AddComponent<isometric_player>();
        ip.weapon = weapon;
        ip.feet_position = child(body, "Feet", Vector3.zero).transform;
        ip.ground_layers = 1 << ground_layer;
        return ip;
    }

    public static isometric_player player(Vector3 position)
    {
        isometric_player ip = character("Player", "Player", position, "Enemy");
        ip.is_player = true;
        ip.audio = true;
        ip.move_speed = 4;
        return ip;
    }

    // a character for an AI script to drive, with its agent
    public static isometric_player ai_character(string name, string tag, Vector3 position, string damage_tag)
    {
        isometric_player ip = character(name, tag, position, damage_tag);
        ip.AI_control = true;
        ip.move_speed = 0.5f;
        ip.gameObject.AddComponent<NavMeshAgent>();
        return ip;
    }

    public static basic_zombie zombie(Vector3 position)
    {
        isometric_player ip = ai_character("Zombie", "Enemy", position, "Player");
        basic_zombie ai = ip.gameObject.AddComponent<basic_zombie>();
        ai.type = 1;
        ai.aggro_range = 10;
        ai.attack_distance = 1.5f;
        return ai;
    }

    // a button pressed for one frame
    public static void press(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame();
        Input.SetButton(button, false);
    }

    // what the attack animation does: a set attack trigger starts it, and its events switch the
    // weapon on for the attack and off after it
    public static void animate(isometric_player ip)
    {
        if (ip.anim.GetBool(ip.normal_attack_string) || ip.anim.GetBool(ip.strong_attack_string))
        {
            ip.anim.ResetTrigger(ip.normal_attack_string);
            ip.anim.ResetTrigger(ip.strong_attack_string);
            ip.change_state((int)isometric_player.player_states.attacking);
        }

        if (ip.state == (int)isometric_player.player_states.attacking)
        {
            ip.weapon_active_true();
        }
        else if (ip.weapon.active)
        {
            ip.weapon_active_false();
        }
    }
}
