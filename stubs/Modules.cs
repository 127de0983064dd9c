// Plain stand-in for the Unity engine's modules: UnityEngine.Events, UnityEngine.UI,
// UnityEngine.AI (no path finding) and UnityEngine.SceneManagement (no scene contents are loaded).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; set; }

        // Keeps the destination; nothing walks the agent there.
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The host's build settings: scene names by build index.
        public static readonly List<string> scenesInBuild = new List<string>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The scene becomes active at once here, unlike Unity, which finishes loading it in the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName) =>
            active = new Scene { name = sceneName, buildIndex = scenesInBuild.IndexOf(sceneName) };

        public static void LoadScene(int sceneBuildIndex) =>
            active = new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex };
    }
}
