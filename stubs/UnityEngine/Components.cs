// Stand-in for the Unity engine, not the engine: the components, assets and Inspector attributes
// that src/, the example and the tests name, with only the members they call.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 16f / 9f;
        public float nearClipPlane = 0.3f;

        // The enabled camera on an active object tagged MainCamera.
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }

    // No sound: a played clip counts as playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Light : Behaviour { }

    public class Collider : Component { }

    public class Terrain : Behaviour { }

    public enum DetailRenderMode { GrassBillboard, VertexLit, Grass }

    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        // A coordinate outside the texture is clamped to its edge.
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
    }

    // Nothing here runs coroutines; the object is what a coroutine yields.
    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public enum ForceMode { Force }

    /// <summary>
    /// Mass 1, unit inertia and no drag: each step integrates what was added, then clears it.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
        public Vector3 angularVelocity; // radians a second
        Vector3 force, torque;

        // In the body's own axes, turned into world axes.
        public void AddRelativeForce(Vector3 relativeForce, ForceMode mode = ForceMode.Force) => force += transform.rotation * relativeForce;

        public void AddRelativeTorque(Vector3 relativeTorque) => torque += transform.rotation * relativeTorque;

        internal void Step(float dt)
        {
            velocity += force * dt;
            angularVelocity += torque * dt;
            transform.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0) { transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation; }
            force = torque = Vector3.zero;
        }
    }

    // Inspector attributes, with no behaviour here.
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
