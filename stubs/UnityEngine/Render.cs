// Stand-in for Unity's rendering, animation, particles and audio (UnityEngine): no picture and no sound; each part keeps its
// state (playing, parameters, clip, colour) and the camera projects world points onto the screen; the animators and animations
// call the animation events their clips' assets hold, as the host's set-up gives them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length = 1; }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public void SetColor(string n, Color c) { props[n] = c; if (n == "_Color") color = c; }
        public void SetTexture(string n, Texture t) => props[n] = t;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats;
        public Material[] materials { get => mats ??= new[] { new Material { name = name } }; set => mats = value; }
        public Material material => materials[0];
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public void SetPosition(int i, Vector3 p) => points[i] = p;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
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
        /// <summary>Perspective projection onto Screen.width x Screen.height, z the depth in front.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float halfH = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * v.z;
            float aspect = (float)Screen.width / Screen.height;
            if (halfH == 0) halfH = 1e-6f;
            return new Vector3((v.x / (halfH * aspect) + 1) * Screen.width / 2, (v.y / halfH + 1) * Screen.height / 2, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float halfH = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * s.z;
            float aspect = (float)Screen.width / Screen.height;
            Vector3 v = new Vector3((s.x * 2 / Screen.width - 1) * halfH * aspect, (s.y * 2 / Screen.height - 1) * halfH, s.z);
            return transform.position + transform.rotation * v;
        }
    }

    public class Canvas : Behaviour { public Camera worldCamera; }

    /// <summary>What the Animator and the Animation share: the animation events of their clips, which the host's set-up gives
    /// as the clip's asset holds them, called at their time into the clip on the object playing it (and its active children,
    /// where the gun in a hand takes the hand's events).</summary>
    public abstract class Animated : Behaviour
    {
        static readonly List<Animated> all = new List<Animated>();
        static Animated() { Engine.onFrame += tick; }
        protected Animated() { all.Add(this); }

        readonly Dictionary<string, List<(float time, string method)>> events = new Dictionary<string, List<(float, string)>>();
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        string clip;
        float started, done;
        bool entered;

        /// <summary>The clip of a state (an Animator's trigger or bool, "" the state it enters on its own; an Animation's clip)
        /// calls method at time seconds into it; length is the clip's, which a bool's state plays again while the bool holds.</summary>
        public void addEvent(string state, float time, string method, float length = 1)
        {
            if (!events.TryGetValue(state, out var list)) events[state] = list = new List<(float, string)>();
            list.Add((time, method));
            lengths[state] = length;
        }

        /// <summary>Starts the state's clip; a state without events leaves the clip playing unless it replaces every other.</summary>
        internal void play(string state, bool replaces)
        {
            if (!events.ContainsKey(state)) { if (replaces) clip = null; return; }
            (clip, started, done) = (state, Time.time, -1);
        }
        internal void stop() => clip = null;
        internal virtual bool holds(string state) => false;

        static void tick()
        {
            all.RemoveAll(a => !a.alive);
            foreach (Animated a in all.ToArray())
            {
                if (a.events.Count == 0 || !a.enabled || !a.gameObject.activeInHierarchy) continue; // a clip without events does nothing here
                if (!a.entered) { a.entered = true; a.play("", false); }
                var due = new List<string>();
                while (a.clip != null)
                {
                    float t = Time.time - a.started, length = a.lengths[a.clip];
                    due.AddRange(a.events[a.clip].Where(e => e.time > a.done && e.time <= t).Select(e => e.method));
                    a.done = t;
                    if (t < length) break;
                    if (a.holds(a.clip) && length > 0) (a.started, a.done) = (a.started + length, -1);
                    else a.clip = null;
                }
                foreach (string m in due)
                    foreach (MonoBehaviour mb in a.GetComponentsInChildren<MonoBehaviour>(false))
                        if (mb.alive) Engine.call(mb, m, null);
            }
        }
    }

    public class Animator : Animated
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The last trigger set, as a test would read it.</summary>
        public string state = "";
        public void SetBool(string n, bool v) { if (v && !GetBool(n)) play(n, false); parameters[n] = v; }
        public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public void SetTrigger(string n) { state = n; play(n, false); }
        internal override bool holds(string n) => GetBool(n);
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, length = 1;
        internal float started = float.NaN;
        /// <summary>Seconds into the clip since it was last played (0 when it has not been played).</summary>
        public float time => float.IsNaN(started) ? 0 : (Time.time - started) * speed;
    }

    /// <summary>The legacy Animation: Play sets the clip playing; it plays for the clip's length (one second by default).</summary>
    public class Animation : Animated
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string current = "";
        float until;
        public AnimationState this[string n] => states.TryGetValue(n, out AnimationState s) ? s : states[n] = new AnimationState { name = n };
        public bool isPlaying => current != "" && Time.time < until;
        public bool IsPlaying(string n) => current == n && isPlaying;
        public bool Play(string n) { current = n; play(n, true); this[n].started = Time.time; until = Time.time + this[n].length / Math.Max(0.01f, Math.Abs(this[n].speed)); return true; }
        public void CrossFade(string n) => Play(n);
        public AnimationState PlayQueued(string n) { if (!isPlaying) Play(n); else { until += this[n].length; current = n; } return this[n]; }
        public AnimationState CrossFadeQueued(string n) => PlayQueued(n);
        public void Stop() { current = ""; stop(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float until;
        /// <summary>Clips played, newest last, as a test would read the sound.</summary>
        public readonly List<string> played = new List<string>();
        public bool isPlaying => playing && (loop || Time.time < until);
        public void Play() { if (clip == null) return; playing = true; until = Time.time + clip.length; played.Add(clip.name); }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }
}
