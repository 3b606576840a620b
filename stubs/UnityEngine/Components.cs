// Stand-in for Unity's built-in components and assets the scripts touch: Camera, FlareLayer, Animator,
// AudioSource, renderers and materials, Rigidbody, colliders and wheel colliders, ParticleSystem and
// the AudioMixer. They hold state the scripts and the host read back; physics is set by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class FlareLayer : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public int timesPlayed;
        public void Play() => timesPlayed++;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) { this.name = name; }
        public Material(Material source) : this(source.name) { colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool own;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
        // Reading gives this renderer its own copy once; setting replaces it.
        public Material material
        {
            get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only stored here: nothing moves the transform by it, unlike Unity's
        /// physics, which integrates it each fixed step.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public struct WheelHit
    {
        public float forwardSlip, sidewaysSlip;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public class WheelCollider : Collider
    {
        public WheelHit hit;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
        public float motorTorque, steerAngle;
        /// <summary>
        /// Always true, with whatever hit the host last set; Unity returns false when the wheel is
        /// off the ground.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit) { hit = this.hit; return true; }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Accepts and stores any name and always returns true; Unity returns false for a parameter
        /// the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    // BillingHandler imports this namespace; none of its types are used.
}
