// Stand-in for the Unity engine's components and services that the scripts call. They hold and
// show state: no physics simulation, rendering or sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds what the host's physics would set; AddForce applies an impulse to the velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MoveRotation(Quaternion rot)
        {
            rotation = rot;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }
    }

    public enum ForceMode { Impulse = 1 }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class FixedJoint : Joint
    {
    }

    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, size); }
        }
    }

    /// <summary>
    /// A contact that the host reports with SendMessage("OnCollisionEnter", ...).
    /// </summary>
    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        bool instanced;

        public Material material
        {
            get { return materials[0]; }
        }

        /// <summary>
        /// The first access gives this renderer its own copies of the shared materials.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    instanced = true;
                    sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
                }
                return sharedMaterials;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats[name];
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector4[] tangents;
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays no sound; isPlaying shows that Play was called.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class LODGroup : Component
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    [Flags]
    public enum HideFlags { NotEditable = 8 }

    public enum KeyCode { Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5 }

    /// <summary>
    /// Every frame is one fixed step of 0.02 s.
    /// </summary>
    public static class Time
    {
        internal static int frameCount;

        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        /// <summary>
        /// Host side: the key reads as pressed down for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed[key] = Time.frameCount + 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Draws nothing: prints each shape it is asked to draw.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine($"gizmo sphere {color} at {center} radius {radius}");
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine($"gizmo line {color} from {from} to {to}");
        }
    }

    public static class QualitySettings
    {
        public static float shadowDistance;
    }

    public struct LayerMask
    {
        // The layer names are the project's settings, in ProjectSettings/TagManager.asset.
        static readonly List<string> layers = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(line => line.Trim() != "layers:").Skip(1)
            .TakeWhile(line => line.TrimStart().StartsWith("-"))
            .Select(line => line.Trim().Substring(1).Trim()).ToList();

        public static int NameToLayer(string layerName)
        {
            return layers.IndexOf(layerName);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Every object of the type, active or not, prefabs included.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            Object[] found = Engine.objects.Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }
}
