// Stand-in for Unity's components and draw calls: box physics, camera, GUI elements, audio, animation,
// materials, meshes, particles, GL and gizmos. State that a real engine would render or play is kept readable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0 }
    public enum DepthTextureMode { Depth = 1 }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        // World box around the (possibly rotated) scaled box.
        public Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.Scale(transform.lossyScale, size) * 0.5f;
                Quaternion r = transform.rotation;
                Vector3 a = Abs(r * new Vector3(e.x, 0, 0)), b = Abs(r * new Vector3(0, e.y, 0)), c = Abs(r * new Vector3(0, 0, e.z));
                return new Bounds(transform.position, (a + b + c) * 2f);
            }
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity, angularVelocity;

        /// <summary>
        /// The mode is ignored and the force always acts for one fixed step; the turn divides by
        /// mass alone, where Unity divides by the inertia tensor.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            float k = Time.fixedDeltaTime / mass;
            velocity = velocity + force * k;
            angularVelocity = angularVelocity + Vector3.Cross(position - transform.position, force) * k;
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position);

        /// <summary>
        /// Gravity and velocity apply with no drag at all, so Unity's default angular drag of 0.05
        /// plays no part here.
        /// </summary>
        internal void Step(float dt)
        {
            velocity = velocity + Physics.gravity * dt;
            transform.position = transform.position + velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * 180f / (float)Math.PI, angularVelocity) * transform.rotation;
        }
    }

    public class Physics
    {
        /// <summary>
        /// Fixed here; Unity's Physics.gravity can also be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        // Nearest box entered by the ray within distance; a box holding the ray's origin is not hit, as in the engine.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            float best = distance;
            bool found = false;
            foreach (GameObject go in GameObject.all)
            {
                if (!go.active || (layerMask & (1 << go.layer)) == 0) continue;
                Collider c = go.GetComponent<Collider>();
                if (c == null) continue;
                Bounds b = c.bounds;
                float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                if (miss || tMin > tMax || tMin < 0 || tMin > best) continue;
                best = tMin;
                found = true;
                hitInfo = new RaycastHit { distance = tMin, point = ray.origin + ray.direction * tMin };
            }
            return found;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public DepthTextureMode depthTextureMode { get; set; }
        public float[] layerCullDistances { get; set; }
        public bool layerCullSpherical { get; set; }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                {
                    if (go.active && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                }
                return null;
            }
        }
        public static Camera mainCamera => main;

        // Screen pixels (y up) plus z = distance in front of the camera, to world space.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0) * p.z;
            float w = h * Screen.width / Screen.height;
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class GUIElement : Behaviour
    {
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            Rect inset = this is GUITexture t ? t.pixelInset : default;
            return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
        }

        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
        public Texture texture { get; set; }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; }
        public Font font { get; set; }
    }

    public class GUI
    {
        // Rects use GUI space (y down from the top); the mouse uses screen space (y up).
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        // Name of the clip playing ("" for the default clip), null when stopped; clip events are the host's part.
        public string playing { get; private set; }
        public bool isPlaying => playing != null;
        public bool Play() => Play("");
        /// <summary>
        /// Always returns true and keeps playing until Stop; Unity returns false for an unknown
        /// clip and ends a clip when it runs out.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    public class Shader : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        public Material(string contents) { shader = new Shader(); }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            floats = new Dictionary<string, float>(source.floats);
        }

        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float v) ? v : 0f;
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public bool SetPass(int pass) => pass == 0;
    }

    public class Mesh : Object
    {
        Vector3[] verts, norms;
        int[] tris;
        Vector2[] uvs;

        // The engine copies mesh arrays in and out, so a caller's array can be reused for the next mesh.
        public Vector3[] vertices { get => (Vector3[])verts?.Clone(); set => verts = (Vector3[])value?.Clone(); }
        public int[] triangles { get => (int[])tris?.Clone(); set => tris = (int[])value?.Clone(); }
        public Vector3[] normals { get => (Vector3[])norms?.Clone(); set => norms = (Vector3[])value?.Clone(); }
        public Vector2[] uv { get => (Vector2[])uvs?.Clone(); set => uvs = (Vector2[])value?.Clone(); }

        public Bounds bounds
        {
            get
            {
                if (verts == null || verts.Length == 0) return default;
                Vector3 lo = verts[0], hi = verts[0];
                foreach (Vector3 v in verts)
                {
                    lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                    hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material sharedMat;
        bool ownMaterial;

        public Material sharedMaterial { get => sharedMat; set { sharedMat = value; ownMaterial = false; } }

        // First use gives this renderer its own copy of the shared material, as the engine does.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMat = sharedMat == null ? new Material("") : new Material(sharedMat);
                    ownMaterial = true;
                }
                return sharedMat;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
        public int clears { get; private set; }
        /// <summary>
        /// Only counts the calls; there are no particles to clear.
        /// </summary>
        public void ClearParticles() { clears++; }
    }

    public class ParticleAnimator : Component
    {
        public Vector3 force { get; set; }
    }

    public class GL
    {
        public const int LINES = 1;
        // Finished line vertices with their colours, for the host to read.
        public static readonly List<(Vector3 point, Color color)> lines = new List<(Vector3, Color)>();
        static readonly List<(Vector3, Color)> pending = new List<(Vector3, Color)>();
        static Color current = new Color(1, 1, 1, 1);
        static int mode = -1;

        public static void Begin(int mode) { GL.mode = mode; pending.Clear(); }
        public static void Color(Color c) { current = c; }
        public static void Vertex3(float x, float y, float z) { pending.Add((new Vector3(x, y, z), current)); }
        public static void End() { if (mode == LINES) lines.AddRange(pending); mode = -1; pending.Clear(); }
    }

    public class Gizmos
    {
        public static Color color { get; set; } = new Color(1, 1, 1, 1);
        public static readonly List<(Vector3 center, Vector3 size, Color color)> cubes = new List<(Vector3, Vector3, Color)>();
        public static void DrawCube(Vector3 center, Vector3 size) { cubes.Add((center, size, color)); }
    }
}
