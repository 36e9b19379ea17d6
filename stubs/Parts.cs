// The engine's stand-in, not the engine: the pieces the scripts use (animator, sound, particles, UI,
// navigation, text, on-screen input, camera rig, scenes). Clips and sprites are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        /// <summary>The state last played, for the host to read.</summary>
        public string state { get; private set; }
        /// <summary>The bools that are true, for the host to read.</summary>
        public IEnumerable<string> trueBools => bools.Where(b => b.Value).Select(b => b.Key);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void Play(string stateName) => state = stateName;

        /// <summary>The current state's clip: one blank placeholder, 1 s long.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new[] { new AnimatorClipInfo { clip = new AnimationClip() } };
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    /// <summary>A blank placeholder clip, 1 s long.</summary>
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playingUntil;

        public bool isPlaying => Host.now < playingUntil;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip oneShot) => playingUntil = Math.Max(playingUntil, Host.now + (oneShot?.length ?? 0));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Rigidbody : Component
    {
    }

    /// <summary>The host delivers trigger contacts with it.</summary>
    public class Collider : Component
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string activeScene = "";

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>Clears every object, as loading a scene does.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.Clear();
            activeScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float maxValue = 1, value;
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public bool raycastTarget = true;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public bool isStopped;
        public float speed = 3.5f;
        public Vector3 velocity;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Straight toward the destination at its speed; the velocity is zero when stopped or arrived.</summary>
        internal void Move()
        {
            Vector3 from = transform.position;
            if (!isStopped && destination != null) transform.position = Vector3.MoveTowards(from, destination.Value, speed * Time.deltaTime);
            velocity = (transform.position - from) * (1 / Time.deltaTime);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
        public UnityEngine.Color color;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Host.Axes.TryGetValue(name, out float value) ? value : 0;

        public static bool GetButtonDown(string name) => Host.Buttons.Contains(name);
    }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>The camera rig's follow script; the stand-in has no camera to move.</summary>
    public class AutoCam : UnityEngine.MonoBehaviour
    {
    }
}
