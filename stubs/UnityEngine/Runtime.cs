// Stands in for the Unity engine's runtime services: Time, Input, Camera, PlayerPrefs, Debug, the inspector
// attributes, Sprite, AudioClip, AudioSource, Animator and the 2D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s every frame, unlike Unity, where deltaTime is the measured time since
        /// the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonDown; // set by the host's part for the frame of a click
        /// <summary>
        /// Only the left button can report a press in this stub; Unity reports any button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
    }

    // an orthographic camera on a 1920 x 1080 screen
    public class Camera : Behaviour
    {
        public float orthographicSize = 5.4f;
        public static Camera main => World.Active().Select(o => o.obj.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        float unitsPerPixel => 2 * orthographicSize / 1080;

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - 960) * unitsPerPixel, transform.position.y + (p.y - 540) * unitsPerPixel, p.z + transform.position.z);
        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3(960 + (p.x - transform.position.x) / unitsPerPixel, 540 + (p.y - transform.position.y) / unitsPerPixel, p.z - transform.position.z);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and limited to ints. Unity's PlayerPrefs also stores floats and
        /// strings and keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class MinAttribute : Attribute { public MinAttribute(float min) { } }
    public class HideInInspector : Attribute { }
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Records the clip in played and plays no sound.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
    }

    public class Animator : Behaviour
    {
        public List<string> calls = new List<string>();
        public void SetTrigger(string name) => calls.Add(name);
        public void SetBool(string name, bool value) => calls.Add(name + "=" + value);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        // axis-aligned boxes, scaled like positions
        internal bool overlaps(Collider2D other)
        {
            (Vector3 center, Vector3 half) box(Collider2D c)
            {
                Vector3 scale = c.transform.lossyScale;
                Vector3 half = Vector3.Scale(c.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y))) * 0.5f;
                return (c.transform.position + Vector3.Scale(c.offset, scale), half);
            }
            var (a, b) = (box(this), box(other));
            return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
        }
    }

    public class BoxCollider2D : Collider2D { }
}
