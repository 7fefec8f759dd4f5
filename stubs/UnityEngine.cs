// A plain stand-in for the Unity engine, not Unity's code: only the members the scripts call, and
// the little of Unity's player loop (Awake, Start, Update, coroutines, LateUpdate) that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => ((Vector3)this).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        /// <summary>
        /// Leaves out z, unlike Unity's Vector3, which prints it too.
        /// </summary>
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    // Keeps its Euler angles, so that two rotations compare.
    public struct Quaternion
    {
        public Vector3 euler;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };
    }

    public class GameObject
    {
        public static List<GameObject> all = new();
        public string name;
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Awake and Start wait for the next frame's loop here, unlike Unity, which calls Awake
        /// inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Setting parent only records it here; unlike in Unity, the child's position does not
        /// follow the parent.
        /// </summary>
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        HashSet<string> done = new();
        List<(IEnumerator routine, float at)> routines = new();

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine)
        {
            // after any other yield than WaitForSeconds it goes on the next frame
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2)));
        }

        // Awake and Start run once, the updates every frame; Unity finds them by name.
        internal void Step(string step)
        {
            if (step == "Resume")
            {
                foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
                {
                    routines.Remove(r);
                    StartCoroutine(r.routine);
                }
            }
            else if (done.Add(step) || step.EndsWith("Update"))
                Send(step);
        }

        // A Start that returns IEnumerator runs as a coroutine.
        internal void Send(string method)
        {
            if (GetType().GetMethod(method)?.Invoke(this, null) is IEnumerator routine)
                StartCoroutine(routine);
        }
    }

    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            foreach (string step in new[] { "Awake", "Start", "Update", "Resume", "LateUpdate" })
                foreach (MonoBehaviour b in GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                    b.Step(step);
            Time.frameCount++;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly one sixtieth of a second here, unlike Unity's deltaTime, which
        /// varies with the measured frame time.
        /// </summary>
        public const float deltaTime = 1f / 60;
        public static int frameCount;
        public static float time => frameCount / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The host sets the axes, and the buttons to 1 while held.
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static float GetAxisRaw(string name) => axes.GetValueOrDefault(name);
        public static bool GetButton(string name) => GetAxisRaw(name) != 0;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class AudioClip
    {
        public string name;
    }

    // Stands for the sound device.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volume = 1) =>
            Console.WriteLine($"{Time.time:0.00} {gameObject.name}: {clip.name}");
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    // The walk clip's animation event: twice a second while walking, WalkSound goes to its object.
    public class Animator : MonoBehaviour
    {
        string trigger;
        int walkFrames;

        public void SetTrigger(string name) => trigger = name;

        public void Update()
        {
            walkFrames = trigger == "Walk" ? walkFrames + 1 : 0;
            if (walkFrames % 30 == 29)
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>())
                    b.Send("WalkSound");
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
        /// <summary>
        /// Moves the transform at once, unlike Unity, which applies MovePosition in the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = position;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();

        /// <summary>
        /// Clears every object and builds the new scene inside the call, unlike Unity, which loads
        /// it in the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            GameObject.all.Clear();
            scenes[name]();
        }
    }
}
