// Stand-in for Unity's built-in components, assets and services (UnityEngine): animation, audio,
// physics contacts, the character controller, text meshes, time, input, screen, prefs, logging,
// application and quality settings. Not Unity: only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the triggers set so far.</summary>
        public readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        /// <summary>Stand-in only: the clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            Console.WriteLine("Sound: " + clip?.name);
        }
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>The ground is the plane y = 0.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded;

        /// <summary>
        /// This ignores every collider and only clamps y at 0, unlike Unity's
        /// CharacterController.Move, which stops at colliders and returns collision flags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            p.y = MathF.Max(p.y, 0f);
            transform.position = p;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        /// <summary>
        /// This only changes velocity; nothing in this stub moves an object by it, unlike Unity's
        /// physics.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode2D mode) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime) / mass);
    }

    public class RectTransform : Component
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color32 color;

        internal override void OnAttach() => gameObject.AddComponent<Renderer>();
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        /// <summary>
        /// A frame always lasts 0.02 seconds times timeScale here, whereas Unity measures each
        /// frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 here, unlike Unity, which reports the actual screen height.
        /// </summary>
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, whereas Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Stand-in only: the last address opened.</summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Open " + url);
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;

        public static int GetQualityLevel() => level;
    }
}
