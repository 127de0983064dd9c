// Plain stand-in for the Unity engine's player loop, Time and object cloning. Engine is the one
// entry that is not Unity's own: the host builds a scene in code and calls Frame or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        // A prefab as the host builds one: out of the scene until it is instantiated. Parent its
        // children to it before adding their components.
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        // Runs for the given seconds of real time, one frame a fixed step.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Frame();
        }

        // One frame as long as a fixed step, so each frame at timeScale 1 runs one physics step.
        public static void Frame()
        {
            Time.frameCount++;
            // Always one fixed step, not the real time since the last frame as in Unity.
            Time.unscaledDeltaTime = Time.fixedDeltaTime;
            float delta = Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += delta;
            Wake();
            foreach (Component c in Live())
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }

            fixedTime += delta;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
            }

            Time.deltaTime = delta;
            Broadcast("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.owner.gameObject.isLive || r.owner.destroyed) routines.Remove(r);
                else if (Time.frameCount > r.frame && Time.time >= r.resumeAt && !Advance(r)) routines.Remove(r);
            Broadcast("LateUpdate");

            foreach (Object o in destroyQueue.ToArray())
                if (o is GameObject g) DestroyObject(g);
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            destroyQueue.Clear();
            Input.EndFrame();
        }

        // Empties the scene and sets time and input back, for the next test.
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            fixedTime = 0;
            Time.timeScale = 1;
            Time.time = 0;
            Input.Reset();
            Physics.Reset();
        }

        internal static List<Component> Live() =>
            objects.Where(g => g.isLive).SelectMany(g => g.components).ToList();

        static bool Runs(Component c) => !c.destroyed && c.gameObject.isLive && !(c is Behaviour b && !b.enabled);

        // Awake runs once a component is in the scene on an active object.
        internal static void Wake()
        {
            foreach (Component c in Live())
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in Live()) Send(c, message);
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (Runs(c)) Call(c, message, args);
        }

        // Calls a script's message by name, whatever its access.
        static void Call(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = Time.frameCount;
            // Any other yielded value, a nested IEnumerator included, resumes after one frame,
            // where Unity waits for a nested coroutine to finish.
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        static void DestroyObject(GameObject g)
        {
            // No OnDestroy message is sent here, where Unity sends one to scripts whose object had
            // been active.
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) DestroyObject(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
        }

        // Instantiate: copies the hierarchy and its components' public fields; references inside
        // the copied hierarchy point at the copy's own parts.
        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        field.SetValue(pair.Value, Remap(field.GetValue(c), map));
            Wake();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when list.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) listCopy.Add(Remap(item, map));
                    return listCopy;
                default:
                    return value;
            }
        }
    }
}
