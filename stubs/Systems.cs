// Stand-in for the Unity engine, not Unity itself: physics, PlayerPrefs, level loading, input,
// screen, GUI, textures, audio, animation and Debug, kept as plain state the host can read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A sphere around its object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new();
        static List<Collider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        // The nearest collider along the ray within the distance and layer mask; one that holds the origin is skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            var d = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), miss = toCentre.sqrMagnitude - along * along, r = c.radius * c.radius;
                if (toCentre.sqrMagnitude <= r || along < 0 || miss > r) continue;
                float at = along - MathF.Sqrt(r - miss);
                if (at <= distance && (hit.collider is null || at < hit.distance)) hit = new RaycastHit { collider = c, distance = at };
            }
            return hit.collider is not null;
        }

        // Both objects hear of two colliders that begin to overlap.
        internal static void Contacts()
        {
            var cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if (Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j])))
                    {
                        // Unity sends these messages only when one of the two objects has a
                        // Rigidbody. This stub sends them for any pair of overlapping colliders
                        // and never reads Rigidbody.
                        Enter(cs[i], cs[j]);
                        Enter(cs[j], cs[i]);
                    }
            touching = now;
        }
        static void Enter(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger) a.gameObject.Send("OnTriggerEnter", b);
            else a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new();
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    // The host registers each scene's name and builder; a load happens at the end of the frame.
    public static class Application
    {
        internal static readonly List<(string name, System.Action build)> scenes = new();
        internal static string pending;
        public static int loadedLevel;
        public static bool quit;
        public static string loadedLevelName => scenes[loadedLevel].name;
        public static void Register(string name, System.Action build) => scenes.Add((name, build));
        public static void LoadLevel(string name) => pending = name;
        public static void LoadLevel(int index) => pending = scenes[index].name;
        public static void Quit() => quit = true;
    }

    public enum TouchPhase { Began, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at these numbers, unlike Unity, which reports the real display.
        /// The host can overwrite the fields.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class GUI
    {
        public static readonly List<(Rect rect, Texture texture)> drawn = new();
        /// <summary>
        /// Nothing is drawn. Each call is only appended to a list, which stays until something
        /// outside this class clears it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;
        public bool HitTest(Vector2 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public static readonly List<string> played = new();
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// Unity's isPlaying turns false by itself when the clip ends. Here it only changes through
        /// Stop.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            played.Add(clip?.name);
        }
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum WrapMode { Default, Once }

    public class AnimationState
    {
        public WrapMode wrapMode;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new();
        public string playing;
        /// <summary>
        /// Unity gives null for a clip name the Animation does not hold. This stub creates and
        /// keeps a new state for any name.
        /// </summary>
        public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
        public void Play(string clip) => playing = clip;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir) => Console.Error.WriteLine($"Ray {start} {dir}");
    }
}
