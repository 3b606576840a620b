// Stand-in for the Unity engine's scene graph: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with the life cycle the scripts rely on (see Engine.cs). No physics, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Engine.doomed.Add(o);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate((GameObject)original, position, rotation);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            // During a scene or prefab build neither this call nor AddComponent wakes or enables
            // scripts, unlike Unity, which runs Awake and OnEnable at once. Engine wakes a built
            // scene's active objects after its builder returns, and never a prefab's.
            if (!Engine.building && was != activeInHierarchy) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf)
                .SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Calls the method, private too, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = Engine.Method(script.GetType(), methodName);
                if (method == null) continue;
                received = true;
                Engine.Invoke(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only a whole-name match is found; Unity's Find also reads a name with slashes as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, methodName, (IEnumerator)Engine.Invoke(this, Engine.Method(GetType(), methodName), null));
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);
        public void StopCoroutine(string methodName) => Engine.StopRoutines(r => ReferenceEquals(r.owner, this) && r.name == methodName);
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(r => r.routine == routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentField;
        /// <summary>
        /// A plain per-object field: moving a parent leaves its children where they are, unlike
        /// Unity, where children follow.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentField;
            set { parentField?.children.Remove(this); parentField = value; value?.children.Add(this); }
        }
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
