// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself. Rendering, cameras,
// materials, shaders, animation (every clip blank, length 0), audio, particles, physics
// (queries hit nothing), movies, lights and gizmos are plain: they keep what is set on them
// and draw, play or hit nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // ---- assets ----
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void DiscardContents() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;
        public Vector2 mainTextureScale = Vector2.one;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public bool HasProperty(string name) { return properties.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public void SetColor(string name, Color c) { if (name == "_Color") color = c; else properties[name] = c; }
        public void SetFloat(string name, float f) { properties[name] = f; }
        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetTexture(string name, Texture t) { if (name == "_MainTex") mainTexture = t; else properties[name] = t; }
        public void SetTextureOffset(string name, Vector2 o) { if (name == "_MainTex") mainTextureOffset = o; else properties[name + "_ST_o"] = o; }
        public void SetTextureScale(string name, Vector2 s) { if (name == "_MainTex") mainTextureScale = s; else properties[name + "_ST_s"] = s; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
    }

    /// <summary>A bundle of assets loaded at run time; none here holds anything.</summary>
    public class AssetBundle : Object
    {
        public Object Load(string name) { return null; }
    }

    public class AudioClip : Object { }

    // ---- components ----
    public class Renderer : Component
    {
        bool enabledFlag = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public Material material
        {
            get { return sharedMaterial ?? (sharedMaterial = new Material { name = name }); }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { if (sharedMaterials.Length == 0) sharedMaterials = new[] { material }; return sharedMaterials; }
            set { sharedMaterials = value; if (value.Length > 0) sharedMaterial = value[0]; }
        }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Behaviour
    {
        public float depth;
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = Color.black;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public DepthTextureMode depthTextureMode;
        public Rect rect = new Rect(0, 0, 1, 1);

        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get { return Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled); }
        }

        // A simple projection: the camera looks along its forward axis; orthographic cameras
        // map orthographicSize to half the screen height, perspective ones use fieldOfView.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float halfH = orthographic ? orthographicSize : Mathf.Max(local.z, 1e-5f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            return new Vector3(0.5f + local.x / (2f * halfW), 0.5f + local.y / (2f * halfH), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Max(v.z, 1e-5f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * halfW, (v.y - 0.5f) * 2f * halfH, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
            return new Ray(orthographic ? near : transform.position, far - near);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    // ---- animation: every clip is blank, of length 0 ----
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f;
        public float normalizedTime;
        public int layer;
        public WrapMode wrapMode;
        public float length { get { return 0f; } }
    }

    /// <summary>Plays nothing: each clip is blank and ends as soon as it starts; the last clip played is kept.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        [NonSerialized] public string lastPlayed;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                    states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                return s;
            }
        }

        public bool isPlaying { get { return false; } }
        public bool IsPlaying(string name) { return false; }
        public AnimationClip GetClip(string name) { return this[name].clip; }

        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string name) { lastPlayed = name; return true; }
        public bool Play(string name, PlayMode mode) { return Play(name); }
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
        public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
    }

    // ---- audio: plays nothing ----
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool isPlaying { get { return false; } }

        public void Play() { }
        public void PlayDelayed(float delay) { }
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }
    public class AudioListener : Behaviour { }

    // ---- particles: emit nothing ----
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
        public Vector3 worldVelocity;
        public float angularVelocity;
        public int particleCount { get { return 0; } }
        public void Emit() { }
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity) { }
    }

    // ---- physics: queries hit nothing ----
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        public bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
    }
    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1; }
    public class MeshCollider : Collider { public Mesh sharedMesh; }
    public class CharacterController : Collider { public float radius = 0.5f, height = 2f; public Vector3 center; }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag;
        public bool isKinematic, useGravity = true, freezeRotation;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.VelocityChange ? force : force / mass * (mode == ForceMode.Impulse ? 1f : Time.deltaTime); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void Sleep() { }
        public void WakeUp() { }
    }
    public class ConstantForce : Behaviour { public Vector3 force, relativeForce, torque; }

    public struct Ray
    {
        Vector3 rayOrigin, rayDirection;
        public Ray(Vector3 origin, Vector3 direction) { rayOrigin = origin; rayDirection = direction.normalized; }
        public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
        public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }
        public Vector3 GetPoint(float distance) { return rayOrigin + rayDirection * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray) { return false; }
        public static bool Raycast(Ray ray, float distance) { return false; }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius) { return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
        public static void IgnoreCollision(Collider a, Collider b) { }
        public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
    }

    /// <summary>Layer names come from the project's settings, an engine asset: the built-in ones keep Unity's numbers, any other name takes the next free one from 8.</summary>
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0 && layerName != "") return i;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // ---- movies: shown on a device, none here ----
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public static class Handheld
    {
        public static readonly List<string> playedMovies = new List<string>();
        public static bool PlayFullScreenMovie(string path) { playedMovies.Add(path); return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path); }
    }
}
