/*
 * Checks the camera rig, screen shake, hit stop, audio, a timed cutscene and a facing health bar
 * by stepping frames and comparing transforms, time and play states. Each test starts from a
 * reset, staged scene, finds the isometric_camera rig and runs one frame first, so the rig has
 * placed itself before the first check.
 */
using UnityEngine;
using Xunit;

// Camera follow and zones, hit feedback, sound and cutscene, health bars.
public class Camera_Tests
{
    readonly isometric_player player;
    readonly isometric_camera rig;

    public Camera_Tests()
    {
        Engine.Reset();
        player = Scene_Builder.stage();
        rig = Object.FindObjectOfType<isometric_camera>();
        Engine.Frame();
    }

    /// <summary>
    /// Vectors count as equal within 0.01, leaving room for rounding in the rotation math.
    /// </summary>
    static void near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

    [Fact]
    public void the_camera_follows_and_a_zone_changes_target_and_distance_until_left()
    {
        // The rig should sit 20 units back along its view direction from the player, the default
        // distance checked again after the player leaves the zone.
        near(player.transform.position - rig.transform.forward * 20, rig.transform.position);

        // Moving the player to x 5 puts it inside the trigger zone there, so the rig should switch
        // to the view point and hold 8 units back from it.
        camera_view zone = Scene_Builder.box("Zone", new Vector3(5, 1, 0), new Vector3(2, 2, 2), true).AddComponent<camera_view>();
        zone.point_based = true;
        zone.point = new GameObject("View Point").transform;
        zone.point.position = new Vector3(5, 0, 10);
        zone.distance = 8;
        player.transform.position = new Vector3(5, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal(zone.point, rig.player);
        Assert.Equal(8, rig.distance);
        near(zone.point.position - rig.transform.forward * 8, rig.transform.position);

        player.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.Equal(player.transform, rig.player);
        Assert.Equal(20, rig.distance);

        // a vehicle counts too
        GameObject car = Scene_Builder.box("Car", new Vector3(5, 1, 0), Vector3.one, false);
        car.tag = "PlayerVehicle";
        // The car needs a Rigidbody because the physics step pairs colliders only when at least
        // one has a body; without gravity it stays in the zone.
        car.AddComponent<Rigidbody>().useGravity = false;
        Engine.Frame();
        Assert.Equal(8, rig.distance);
    }

    [Fact]
    public void a_shake_moves_the_camera_for_its_length_and_a_hit_stop_freezes_time()
    {
        Transform cam = Camera.main.transform;
        // Just after the shake starts the camera's local offset must be nonzero and within 0.75;
        // 0.3 seconds later it must be zero again.
        ScreenShake.instance.StartShake(0.2f, 0.5f);
        Engine.Frame();
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        Assert.InRange(cam.localPosition.magnitude, 0, 0.75f);
        Engine.Run(0.3f);
        Assert.Equal(Vector3.zero, cam.localPosition);
        near(rig.transform.position, cam.position);

        // Stop(0.1) is checked on both sides: at 0.08 seconds time is frozen and Time.time
        // unchanged, and 0.06 later, past 0.1, the scale is back to 1.
        Object.FindObjectOfType<Hit_Stop>().Stop(0.1f);
        float time = Time.time;
        Engine.Run(0.08f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(time, Time.time);
        Engine.Run(0.06f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void sounds_play_stop_and_report_and_the_cutscene_keeps_its_times()
    {
        Audio_Manager.instance.play("Damaged");
        Assert.True(Audio_Manager.instance.is_playing("Damaged"));
        Audio_Manager.instance.stop("Damaged");
        Assert.False(Audio_Manager.instance.is_playing("Damaged"));

        GameObject scene = new GameObject("Cutscene");
        carsound car = scene.AddComponent<carsound>();
        car.car = Scene_Builder.child(scene, "Car", Vector3.zero).AddComponent<AudioSource>();
        pumpsound pump = scene.AddComponent<pumpsound>();
        pump.pump = Scene_Builder.child(scene, "Pump", Vector3.zero).AddComponent<AudioSource>();
        cameraswitch cameras = scene.AddComponent<cameraswitch>();
        cameras.cam1 = Scene_Builder.child(scene, "Cam 1", Vector3.zero).AddComponent<Camera>();
        cameras.cam2 = Scene_Builder.child(scene, "Cam 2", Vector3.zero).AddComponent<Camera>();
        cameras.cam3 = Scene_Builder.child(scene, "Cam 3", Vector3.zero).AddComponent<Camera>();

        void at(bool car_on, bool pump_on, Camera cam)
        {
            Assert.Equal(car_on, car.car.isPlaying);
            Assert.Equal(pump_on, pump.pump.isPlaying);
            Assert.Equal(new[] { cam == cameras.cam1, cam == cameras.cam2, cam == cameras.cam3 },
                new[] { cameras.cam1.gameObject.activeSelf, cameras.cam2.gameObject.activeSelf, cameras.cam3.gameObject.activeSelf });
        }

        // The runs add up to 2.9, 3.1, 5.1 and 6.1 seconds, bracketing the switch to the car sound
        // and second camera, then the third camera, then the pump.
        Engine.Run(2.9f);
        at(false, false, cameras.cam1);
        Engine.Run(0.2f);
        at(true, false, cameras.cam2);
        Engine.Run(2);
        at(true, false, cameras.cam3);
        Engine.Run(1);
        at(true, true, cameras.cam3);
    }

    [Fact]
    public void a_health_bar_faces_the_ground_below_the_camera()
    {
        GameObject bar = new GameObject("Health Bar");
        bar.transform.position = new Vector3(3, 1, 0);
        bar.AddComponent<LookAt>();
        Engine.Run(0.1f);
        // The bar should face the camera's position flattened to y 0, not the camera itself.
        Vector3 below_camera = Camera.main.transform.position;
        below_camera.y = 0;
        near((below_camera - bar.transform.position).normalized, bar.transform.forward);
    }
}
