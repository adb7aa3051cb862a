// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself. Rendering, cameras,
// materials, shaders, animation (every clip blank, length 0), audio, particles, movies, lights
// and gizmos are plain: they keep what is set on them and draw or play nothing. Physics is
// real where the scripts read it: rays and swept spheres, bodies moved by velocity and drag,
// trigger and collision messages.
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
        /// <summary>
        /// Shader.Find in this stub always returns a new shader with the requested name, even a
        /// name no project defines; Unity returns null when it finds no shader of that name.
        /// </summary>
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
            // Unity clones the shared material for this renderer alone on the first read. This
            // getter returns the shared material itself, creating one only when none is set, so
            // changes made through it reach every renderer that shares it.
            get { return sharedMaterial ?? (sharedMaterial = new Material { name = name }); }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { if (sharedMaterials.Length == 0) sharedMaterials = new[] { material }; return sharedMaterials; }
            set { sharedMaterials = value; if (value.Length > 0) sharedMaterial = value[0]; }
        }
        /// <summary>
        /// Unity's bounds enclose the rendered mesh in world space. Here they are a box at the
        /// object's position, sized by its lossy scale, whatever the mesh is.
        /// </summary>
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
        /// <summary>
        /// Unity clones the shared mesh on the first read of mesh. This stub returns the shared
        /// mesh itself, so edits reach every filter that holds it.
        /// </summary>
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
        /// <summary>
        /// This uses the whole screen's ratio and ignores rect. Unity's aspect follows the camera's
        /// own pixel rectangle, so the two differ for a camera whose viewport rect is partial.
        /// </summary>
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
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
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
        /// <summary>
        /// This always returns true and only records the name. Unity's Play returns false when the
        /// animation has no clip of that name.
        /// </summary>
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

    // ---- physics: rays and swept spheres meet the active colliders (box, sphere, capsule); after
    // each FixedUpdate a step moves the bodies by their velocity and drag, then raises the trigger
    // and collision messages of the colliders that overlap ----
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The rigidbody on the collider's object or its nearest parent with one.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
        /// <summary>The collider in the world, from its centre, sizes and transform; null for a shape not modelled here.</summary>
        internal virtual Physics.Shape Shape() { return null; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Physics.Shape Shape()
        {
            Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            return new Physics.Shape { box = true, a = transform.TransformPoint(center), rotation = transform.rotation, half = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z)) };
        }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f;
        internal override Physics.Shape Shape()
        {
            Vector3 s = transform.lossyScale;
            return Physics.Shape.Capsule(transform.TransformPoint(center), Vector3.zero, radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))));
        }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        internal override Physics.Shape Shape()
        {
            Vector3 s = transform.lossyScale, axis = Vector3.zero;
            axis[direction] = 1f;
            float r = radius * Mathf.Max(Mathf.Abs(s[(direction + 1) % 3]), Mathf.Abs(s[(direction + 2) % 3]));
            float half = Mathf.Max(0f, height * Mathf.Abs(s[direction]) * 0.5f - r);
            return Physics.Shape.Capsule(transform.TransformPoint(center), transform.rotation * axis * half, r);
        }
    }

    /// <summary>A body of mass 1.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// This stub never applies gravity, because Simulate moves bodies only by velocity and
        /// drag. A Unity rigidbody falls under gravity by default.
        /// </summary>
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.deltaTime; }
    }
    public class ConstantForce : Behaviour { }

    public struct Ray
    {
        Vector3 rayOrigin, rayDirection;
        public Ray(Vector3 origin, Vector3 direction) { rayOrigin = origin; rayDirection = direction.normalized; }
        public Vector3 origin { get { return rayOrigin; } }
        public Vector3 direction { get { return rayDirection; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        /// <summary>
        /// This holds only the other collider. Unity's Collision also carries contact points,
        /// relative velocity, and the other rigidbody and transform.
        /// </summary>
        public Collider collider;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Cast(ray.origin, 0f, ray.direction, out hit, distance, layerMask); }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Cast(origin, radius, direction, out hit, distance, layerMask); }

        /// <summary>The nearest collider on the layers that a sphere of this radius (0: a ray) meets going from origin along direction; one it starts in doesn't count.</summary>
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = distance };
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Shape s = c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 ? c.Shape() : null;
                float t = s == null ? -1f : s.Cast(origin, d, radius);
                if (t < 0f || t > hit.distance) continue;
                hit = new RaycastHit { point = s.Closest(origin + d * t), distance = t, collider = c };
            }
            return hit.collider != null;
        }

        /// <summary>A box (centre a, rotation, half sizes) or a capsule (the segment a-b and a radius; a sphere when a == b).</summary>
        internal sealed class Shape
        {
            internal bool box;
            internal Vector3 a, b, half;
            internal Quaternion rotation;
            internal float radius;

            internal static Shape Capsule(Vector3 centre, Vector3 halfAxis, float radius) { return new Shape { a = centre - halfAxis, b = centre + halfAxis, radius = radius }; }

            Vector3 OnSegment(Vector3 p)
            {
                Vector3 ab = b - a;
                return ab.sqrMagnitude < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
            }

            /// <summary>The point of the shape nearest to p (p itself inside a box).</summary>
            internal Vector3 Closest(Vector3 p)
            {
                if (!box) { Vector3 q = OnSegment(p); return q + (p - q).normalized * radius; }
                Vector3 l = Quaternion.Inverse(rotation) * (p - a);
                for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -half[i], half[i]);
                return a + rotation * l;
            }

            /// <summary>How far p (for a box, in the box's own space) is from the shape, negative inside a capsule, 0 inside a box: convex along any line.</summary>
            float Gap(Vector3 p)
            {
                if (!box) return (p - OnSegment(p)).magnitude - radius;
                for (int i = 0; i < 3; i++) p[i] = Mathf.Max(0f, Mathf.Abs(p[i]) - half[i]);
                return p.magnitude;
            }

            /// <summary>How far along d (a unit vector) a sphere of radius r from o first touches the shape; -1 if it never does or starts touching it.</summary>
            internal float Cast(Vector3 o, Vector3 d, float r)
            {
                if (box)
                {
                    // Slabs of the box grown by r (a little larger than the swept sphere's true reach at the edges).
                    Vector3 lo = Quaternion.Inverse(rotation) * (o - a), ld = Quaternion.Inverse(rotation) * d;
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float h = half[i] + r;
                        if (Mathf.Abs(ld[i]) < 1e-9f) { if (Mathf.Abs(lo[i]) > h) return -1f; continue; }
                        float t1 = (-h - lo[i]) / ld[i], t2 = (h - lo[i]) / ld[i];
                        near = Mathf.Max(near, Mathf.Min(t1, t2));
                        far = Mathf.Min(far, Mathf.Max(t1, t2));
                    }
                    return near >= 0f && near <= far ? near : -1f;
                }
                float R = radius + r;
                if ((o - OnSegment(o)).sqrMagnitude <= R * R) return -1f;
                // The capsule is its two end spheres and the cylinder between them: the first of their entries.
                float best = Mathf.Min(Sphere(o, d, a, R), Sphere(o, d, b, R));
                Vector3 ab = b - a, ao = o - a;
                float m = ab.sqrMagnitude;
                if (m > 1e-12f)
                {
                    Vector3 dp = d - ab * (Vector3.Dot(d, ab) / m), op = ao - ab * (Vector3.Dot(ao, ab) / m);
                    float A = dp.sqrMagnitude, B = Vector3.Dot(op, dp), disc = B * B - A * (op.sqrMagnitude - R * R);
                    float t = A > 1e-12f && disc >= 0f ? (-B - Mathf.Sqrt(disc)) / A : -1f;
                    float y = Vector3.Dot(ao + d * t, ab) / m;
                    if (t >= 0f && y >= 0f && y <= 1f) best = Mathf.Min(best, t);
                }
                return best < float.PositiveInfinity ? best : -1f;
            }

            static float Sphere(Vector3 o, Vector3 d, Vector3 c, float r)
            {
                Vector3 oc = o - c;
                float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
                float t = disc < 0f ? -1f : -b - Mathf.Sqrt(disc);
                return t >= 0f ? t : float.PositiveInfinity;
            }

            Vector3 Middle { get { return box ? a : (a + b) * 0.5f; } }
            float Bound { get { return box ? half.magnitude : (b - a).magnitude * 0.5f + radius; } }

            internal static bool Overlap(Shape p, Shape q)
            {
                if ((p.Middle - q.Middle).magnitude > p.Bound + q.Bound) return false;
                if (p.box && q.box) return Boxes(p, q);
                if (p.box) { Shape s = p; p = q; q = s; }
                // p a capsule: the point of its segment nearest to q, found by thirds (the gap is convex along it).
                Quaternion inverse = Quaternion.Inverse(q.rotation);
                Vector3 a = q.box ? inverse * (p.a - q.a) : p.a, b = q.box ? inverse * (p.b - q.a) : p.b;
                float lo = 0f, hi = 1f;
                for (int i = 0; i < 30; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    if (q.Gap(Vector3.Lerp(a, b, m1)) < q.Gap(Vector3.Lerp(a, b, m2))) hi = m2; else lo = m1;
                }
                return q.Gap(Vector3.Lerp(a, b, lo)) <= p.radius;
            }

            /// <summary>Two boxes overlap unless one of the 15 separating axes parts them.</summary>
            static bool Boxes(Shape p, Shape q)
            {
                Vector3[] pa = { p.rotation * Vector3.right, p.rotation * Vector3.up, p.rotation * Vector3.forward };
                Vector3[] qa = { q.rotation * Vector3.right, q.rotation * Vector3.up, q.rotation * Vector3.forward };
                List<Vector3> axes = new List<Vector3>(pa);
                axes.AddRange(qa);
                foreach (Vector3 u in pa) foreach (Vector3 v in qa) axes.Add(Vector3.Cross(u, v));
                foreach (Vector3 l in axes)
                    if (l.sqrMagnitude > 1e-8f && Mathf.Abs(Vector3.Dot(q.a - p.a, l)) > p.Reach(pa, l) + q.Reach(qa, l)) return false;
                return true;
            }

            float Reach(Vector3[] axes, Vector3 l) { float r = 0f; for (int i = 0; i < 3; i++) r += Mathf.Abs(Vector3.Dot(axes[i], l)) * half[i]; return r; }
        }

        /// <summary>The layer collision matrix (a project setting): the layers each layer doesn't meet.</summary>
        static readonly int[] ignored = new int[32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignored[layer1] = ignore ? ignored[layer1] | 1 << layer2 : ignored[layer1] & ~(1 << layer2);
            ignored[layer2] = ignore ? ignored[layer2] | 1 << layer1 : ignored[layer2] & ~(1 << layer1);
        }

        sealed class Contact { internal Collider a, b; internal bool trigger; }
        static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        /// <summary>After FixedUpdate: moves the bodies, then raises Enter, Stay and Exit between colliders that overlap where
        /// one has a rigidbody (and not the same one) and their layers meet: trigger messages if either is a trigger, else
        /// collision messages.</summary>
        internal static void Simulate()
        {
            // Bodies pass through one another in this stub: overlaps only raise messages, and
            // nothing pushes the bodies apart or changes their velocities. Unity resolves
            // collisions between bodies.
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in UnityHost.SceneObjects())
                foreach (Component c in go.components)
                {
                    Rigidbody r = c as Rigidbody;
                    if (c is Collider && go.activeInHierarchy) colliders.Add((Collider)c);
                    if (r != null && !r.isKinematic && go.activeInHierarchy)
                    {
                        r.velocity *= Mathf.Max(0f, 1f - r.drag * Time.deltaTime);
                        r.transform.position += r.velocity * Time.deltaTime;
                    }
                }
            List<Shape> shapes = new List<Shape>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Collider c in colliders.ToArray())
            {
                Shape s = c.enabled ? c.Shape() : null;
                if (s != null) { shapes.Add(s); bodies.Add(c.attachedRigidbody); }
                else colliders.Remove(c);
            }
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A kinematic body against a collider without a rigidbody, or two kinematic
                    // bodies, still get collision messages here when no trigger is involved. Unity
                    // sends collision messages only when a non-kinematic rigidbody takes part.
                    if (bodies[i] == bodies[j] || (ignored[a.gameObject.layer] & 1 << b.gameObject.layer) != 0 || !Shape.Overlap(shapes[i], shapes[j])) continue;
                    long key = (long)a.GetHashCode() << 32 | (uint)b.GetHashCode();
                    Contact c;
                    bool stay = contacts.TryGetValue(key, out c);
                    now[key] = c = c ?? new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    Raise(c, stay ? "Stay" : "Enter");
                }
            foreach (KeyValuePair<long, Contact> c in contacts)
                if (!now.ContainsKey(c.Key) && Live(c.Value.a) && Live(c.Value.b)) Raise(c.Value, "Exit");
            contacts = now;
        }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        static void Raise(Contact c, string phase)
        {
            foreach (Collider[] pair in new[] { new[] { c.a, c.b }, new[] { c.b, c.a } })
                if (Live(pair[0]))
                    Messages.Send(pair[0].gameObject, (c.trigger ? "OnTrigger" : "OnCollision") + phase, c.trigger ? (object)pair[1] : new Collision { collider = pair[1] });
        }
    }

    /// <summary>Layer names come from the project's settings, an engine asset: the built-in ones keep Unity's numbers, any other name takes the next free one from 8.</summary>
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        /// <summary>
        /// Unity returns -1 for a layer name the project does not define. This stub instead assigns
        /// the name a new layer number, so it returns -1 only once 32 names are held.
        /// </summary>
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
