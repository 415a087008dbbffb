// Stand-in for Unity's rendering, animation, particles and audio (UnityEngine): no picture and no sound; each part keeps its
// state (playing, parameters, clip, colour) and the camera projects world points onto the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Texture : Object { public int width = 64, height = 64; }
    public class Texture2D : Texture { }
    public class Font : Object { }
    public class Mesh : Object { }
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
    }
    public class AudioClip : Object { public float length = 1; }
    public class AnimationClip : Object { public float length = 1; }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture mainTexture;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material m) { color = m.color; shader = m.shader; mainTexture = m.mainTexture; }
        public Material(Shader s) { shader = s; }
        public void SetColor(string n, Color c) { props[n] = c; if (n == "_Color") color = c; }
        public Color GetColor(string n) => props.TryGetValue(n, out object v) ? (Color)v : color;
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) ? (float)v : 0;
        public void SetTexture(string n, Texture t) { props[n] = t; if (n == "_MainTex") mainTexture = t; }
        public Texture GetTexture(string n) => props.TryGetValue(n, out object v) ? (Texture)v : mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        Material[] mats;
        public Material[] materials { get => mats ??= new[] { new Material { name = name } }; set => mats = value; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public Material material { get => materials[0]; set => materials = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX; }
    public class TrailRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public int positionCount = 2;
        public bool useWorldSpace = true;
        public float startWidth = 1, endWidth = 1;
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points.TryGetValue(i, out Vector3 p) ? p : Vector3.zero;
        public void SetVertexCount(int n) => positionCount = n;
        public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.allObjects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>Perspective (or orthographic) projection onto Screen.width x Screen.height, z the depth in front.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * v.z;
            float aspect = (float)Screen.width / Screen.height;
            if (halfH == 0) halfH = 1e-6f;
            return new Vector3((v.x / (halfH * aspect) + 1) * Screen.width / 2, (v.y / halfH + 1) * Screen.height / 2, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * s.z;
            float aspect = (float)Screen.width / Screen.height;
            Vector3 v = new Vector3((s.x * 2 / Screen.width - 1) * halfH * aspect, (s.y * 2 / Screen.height - 1) * halfH, s.z);
            return transform.position + transform.rotation * v;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
    }
    public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        /// <summary>The last state played or trigger set, as a test would read it.</summary>
        public string state = "";
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out object v) ? (float)v : 0;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out object v) ? (int)v : 0;
        public void SetTrigger(string n) { parameters[n] = true; state = n; }
        public void ResetTrigger(string n) => parameters.Remove(n);
        public void Play(string s) => state = s;
        public void Play(string s, int layer) => state = s;
        public void Play(string s, int layer, float time) => state = s;
        public void CrossFade(string s, float t) => state = s;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        public string name;
        public float speed = 1, length = 1, weight;
        public WrapMode wrapMode;
        public AnimationClip clip;
        internal float started = float.NaN;
        /// <summary>Seconds into the clip since it was last played (0 when it has not been played).</summary>
        public float time { get => float.IsNaN(started) ? 0 : (Time.time - started) * speed; set => started = Time.time - value / (speed == 0 ? 1 : speed); }
    }

    /// <summary>The legacy Animation: Play sets the clip playing; it plays for the clip's length (one second by default) unless looped.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;
        public string current = "";
        float until;
        public AnimationState this[string n] => states.TryGetValue(n, out AnimationState s) ? s : states[n] = new AnimationState { name = n };
        public bool isPlaying => current != "" && (wrapMode == WrapMode.Loop || this[current].wrapMode == WrapMode.Loop || Time.time < until);
        public bool IsPlaying(string n) => current == n && isPlaying;
        public bool Play() => Play(clip != null ? clip.name : current);
        public bool Play(string n) { current = n; this[n].started = Time.time; until = Time.time + this[n].length / Math.Max(0.01f, Math.Abs(this[n].speed)); return true; }
        public bool Play(string n, PlayMode mode) => Play(n);
        public bool Play(PlayMode mode) => Play();
        public void CrossFade(string n) => Play(n);
        public void CrossFade(string n, float fade) => Play(n);
        public AnimationState PlayQueued(string n) => PlayQueued(n, QueueMode.CompleteOthers);
        public AnimationState PlayQueued(string n, QueueMode mode) { if (!isPlaying || mode == QueueMode.PlayNow) Play(n); else { until += this[n].length; current = n; } return this[n]; }
        public AnimationState CrossFadeQueued(string n) => PlayQueued(n);
        public AnimationState CrossFadeQueued(string n, float fade) => PlayQueued(n);
        public AnimationState CrossFadeQueued(string n, float fade, QueueMode mode) => PlayQueued(n, mode);
        public void Stop() { current = ""; }
        public void Stop(string n) { if (current == n) current = ""; }
        public void AddClip(AnimationClip c, string n) { this[n].clip = c; this[n].length = c.length; }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public bool loop { get => ps.looping; set => ps.looping = value; }
            public float duration => ps.duration;
        }
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public bool loop { get => looping; set => looping = value; }
        public bool looping = true;
        public float duration = 1;
        public bool playOnAwake = true;
        public MainModule main => new MainModule { ps = this };
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() { }
        public void Simulate(float t) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        bool playing;
        float until;
        /// <summary>Clips played once, newest last, as a test would read the sound.</summary>
        public readonly List<string> played = new List<string>();
        public bool isPlaying => playing && (loop || Time.time < until);
        public void Play() { if (clip == null) return; playing = true; until = Time.time + clip.length; played.Add(clip.name); }
        public void Play(ulong delay) => Play();
        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float v) => PlayOneShot(c);
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() { if (clip != null) playing = true; }
    }

    public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }
}
