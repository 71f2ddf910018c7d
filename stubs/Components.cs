// Stand-in for the Unity engine's built-in components (no engine, renderer, mixer or animator runs
// on these machines): what they would show or play is only recorded, where a check must read it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public AudioClip clip;
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>The parameters set, by name.</summary>
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The state played, 0 once stopped.</summary>
        public int playing;

        /// <summary>
        /// This uses .NET's string hash, which can differ between runs, unlike Unity's fixed hash;
        /// compare values only within one run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void Play(int stateNameHash) => playing = stateNameHash;
        public void Stop() => playing = 0;
        public void StopPlayback() { }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        public int pixelWidth = 1920, pixelHeight = 1080;
        public RenderTexture targetTexture;

        /// <summary>
        /// A disabled Camera still counts here; Unity's Camera.main returns only an enabled one.
        /// </summary>
        public static Camera main =>
            SceneManager.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class Texture : Object { }

    public enum RenderTextureFormat { Default }

    public class RenderTexture : Texture
    {
        public int width, height;
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) =>
            new RenderTexture { width = width, height = height };
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        public Vector2 mainTextureScale, mainTextureOffset;
        public Color color = Color.white;

        /// <summary>
        /// The shader is ignored here; Unity's constructor builds the material from it.
        /// </summary>
        public Material(Shader shader) { }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors[name];
        public void SetPass(int pass)
        {
            if (GL.open)
                throw new InvalidOperationException("SetPass inside GL.Begin");
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices, normals;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public static class GL
    {
        public const int LINES = 1;
        /// <summary>Each vertex drawn, with its colour.</summary>
        public static readonly List<(Vector3 vertex, Color color)> drawn = new List<(Vector3, Color)>();
        static Color current;
        internal static bool open;

        public static void Begin(int mode) => open = true;
        public static void End() => open = false;
        public static void Color(Color c) => current = c;
        public static void Vertex3(float x, float y, float z) => drawn.Add((new Vector3(x, y, z), current));
    }

    public class Collider2D : Behaviour { }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        public int pointCount => points.Length;
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] outline = new Vector2[0];
        /// <summary>A copy each way, as the engine's.</summary>
        public Vector2[] points { get => (Vector2[])outline.Clone(); set => outline = (Vector2[])value.Clone(); }
        public int GetTotalPointCount() => outline.Length;
    }
}
