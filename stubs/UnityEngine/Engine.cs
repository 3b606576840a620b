// Stand-in for the Unity player loop, and the host side that example/ and the tests drive it with:
// scenes registered by index, frames of a fixed step, axes, GUI clicks, prefabs and a full reset.
// A frame: pending Starts, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, then destroys and a
// pending LoadLevel. Awake and OnEnable of a scene's scripts wait until its builder has set every field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator routine; public double at; public int frame; public bool done; }

        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public static float step = 0.02f;
        public static bool quit;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;
        internal static int pendingLevel = -1;
        internal static (float x, float y)? click;
        internal static double time;
        static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Queues a mouse click for the next OnGUI pass (top-left origin).</summary>
        public static void Click(float x, float y) => click = (x, y);

        /// <summary>Builds an object kept out of the scene, as a prefab asset: never found, updated or woken.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool wasBuilding = building;
            building = true;
            var prefab = build();
            building = wasBuilding;
            Forget(prefab);
            return prefab;
        }

        static void Forget(GameObject g)
        {
            objects.Remove(g);
            foreach (var child in g.transform.children) Forget(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0 && !quit; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            for (var pending = Scripts(b => !b.started); pending.Count > 0; pending = Scripts(b => !b.started))
                foreach (var b in pending)
                    if (b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame, even when Time.timeScale is 0; Unity runs
            // it as many times as fixed steps fit into the scaled time passed, which can be none.
            Each("FixedUpdate");
            Each("Update");
            foreach (var r in routines.ToArray())
                if (!r.done && r.frame < frameCount && time + 1e-6 >= r.at) Resume(r);
            routines.RemoveAll(r => r.done);
            Each("LateUpdate");
            Each("OnGUI");
            click = null;
            foreach (var o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            if (pendingLevel >= 0) Load();
        }

        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); routines.Clear();
            scenes.Clear(); axes.Clear(); prefs.Clear(); layers.Clear();
            layers["Default"] = 0; layers["TransparentFX"] = 1; layers["Ignore Raycast"] = 2; layers["Water"] = 4; layers["UI"] = 5;
            quit = building = false;
            pendingLevel = -1;
            click = null;
            time = frameCount = 0;
            Time.deltaTime = 0; Time.timeScale = 1;
            AudioListener.volume = 1;
            QualitySettings.level = 0; QualitySettings.pixelLightCount = 0;
            Application.loadedLevel = 0; Application.targetFrameRate = -1;
        }

        static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> filter) =>
            objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => b.awoken && b.isActiveAndEnabled && filter(b)).ToList();

        static void Each(string message)
        {
            foreach (var b in Scripts(b => b.started))
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, message);
        }

        static void Load()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            routines.Clear();
            Application.loadedLevel = pendingLevel;
            pendingLevel = -1;
            building = true;
            scenes[Application.loadedLevel]();
            building = false;
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray()) Wake(c);
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is called on anything killed here, including every
        /// object a level load removes; Unity calls both.
        /// </summary>
        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                objects.Remove(g);
                foreach (var c in g.components) c.destroyed = true;
                StopRoutines(r => ReferenceEquals(r.owner.gameObject, g));
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                if (g.transform.parent) g.transform.parent = null;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                StopRoutines(r => ReferenceEquals(r.owner, c));
            }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
        }

        // g has just become active (or inactive) in the hierarchy.
        internal static void Activate(GameObject g, bool on)
        {
            if (!g.activeSelf) return;
            foreach (var c in g.components.ToArray())
            {
                if (on && !c.awoken) Wake(c);
                else if (c is Behaviour b && b.awoken && b.enabled) Call(b, on ? "OnEnable" : "OnDisable");
            }
            if (!on) StopRoutines(r => ReferenceEquals(r.owner.gameObject, g));
            foreach (var child in g.transform.children.ToArray()) Activate(child.gameObject, on);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabledField = b.enabledField;
            // Every instance field declared below the built-in base classes is copied, private and
            // non-serialized ones too, and lists and dictionaries stay shared with the original.
            // Unity copies only serialized fields and gives a serialized list its own copy.
            foreach (var pair in map)
                for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                        && t != typeof(Transform) && t != typeof(GameObject); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            if (!building && copy.activeSelf) Activate(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // References to objects inside the copy point at their copies; anything else is kept.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (!(value is Array array)) return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
            return array;
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            var r = new Routine { owner = owner, name = name, routine = routine };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopRoutines(Predicate<Routine> match)
        {
            foreach (var r in routines) if (match(r)) r.done = true;
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        static void Resume(Routine r)
        {
            r.frame = frameCount;
            if (!r.routine.MoveNext()) r.done = true;
            else r.at = time + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        internal static void Call(Component c, string message)
        {
            var method = Method(c.GetType(), message);
            if (method != null) Invoke(c, method, null);
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            // A script's exception leaves Frame at once, skipping the remaining scripts and steps
            // of that frame; Unity logs it and goes on with the next script.
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}
