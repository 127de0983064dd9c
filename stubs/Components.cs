// Plain stand-in for the Unity engine's camera, renderer, animator, audio, debug, input, player
// prefs and application. Nothing is drawn or heard: each keeps the state the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // A plain perspective projection through the screen point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (pos.x / pixelWidth * 2 - 1) * tan * pixelWidth / pixelHeight;
            float y = (pos.y / pixelHeight * 2 - 1) * tan;
            // Always perspective, with the ray starting at the camera's position rather than on
            // the near plane as in Unity.
            return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        /// <summary>
        /// Stays at the value given to Play, where Unity's advances as the state plays.
        /// </summary>
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == stateName;
    }

    // Keeps the parameters and the last state played; a trigger is a bool until it is reset.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimatorStateInfo current;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// Unity clears a set trigger when a transition uses it; with no state machine here, only
        /// ResetTrigger clears it.
        /// </summary>
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;

        public void Play(string stateName, int layer, float normalizedTime) =>
            current = new AnimatorStateInfo { stateName = stateName, normalizedTime = normalizedTime };

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Stop, where Unity's turns false once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    // Axes and buttons hold the values the host sets; a button or key is down in the frame it is
    // pressed only.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Gives the set value with no smoothing, and 0 for an axis never set, where Unity throws.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetKey(KeyCode key, bool pressed) => SetButton(key.ToString(), pressed);

        public static void SetButton(string buttonName, bool pressed)
        {
            if (!pressed) held.Remove(buttonName);
            else if (held.Add(buttonName)) down.Add(buttonName);
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => strings[key] = value;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and the run goes on, where Unity closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
