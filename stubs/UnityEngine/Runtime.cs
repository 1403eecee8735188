// Stand-in for the Unity engine's runtime services and components: time, screen, input, logging,
// application, resources, scenes, audio, plain physics, UI, events and pointer handlers. Written from
// Unity's documented behaviour, with only what the game's scripts and the example host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum KeyCode
    {
        S,
        W
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        /// <summary>Seconds of the frame, scaled; 0.02 inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>Scaled seconds since launch; WaitForSeconds counts on it.</summary>
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, where Unity reports the device's screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class Input
    {
        /// <summary>The phone's tilt; the host sets it.</summary>
        public static Vector3 acceleration { get; set; }

        /// <summary>A phone has no keyboard axes or keys.</summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message + string.Empty); }
        public static void LogError(object message)
        {
            // Unlike Unity, an error here is counted in Engine.ErrorCount and written to
            // Engine.Log and the console with an Error: prefix.
            Engine.ErrorCount++;
            Write("Error: " + message);
        }
        public static void LogException(Exception exception) { LogError(exception); }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        /// <summary>Where saved data lives; the host's setting.</summary>
        public static string persistentDataPath { get; set; } = ".";

        /// <summary>Tells the host to stop.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Load(path); }
        public static T Load<T>(string path) where T : Object { return Engine.Load(path) as T; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class MeshRenderer : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true from Play until Stop even for a clip that does not loop, whereas
        /// Unity clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>Plays a clip once beside the current one; a sound is not seen here.</summary>
        public void PlayOneShot(AudioClip shot) { }
    }

    public class Rigidbody : Component
    {
        bool kinematic;
        public Vector3 velocity;
        public float drag;
        public float mass = 1;

        /// <summary>A kinematic body does not move by itself; it stops when it becomes kinematic.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value) velocity = Vector3.zero;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// This stub's physics never reads steerAngle, so the wheels do not turn the body; Unity's
        /// WheelCollider steers by it.
        /// </summary>
        public float steerAngle, motorTorque, brakeTorque;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>Plain physics: bodies move by their velocity, wheels push them, boxes report
    /// overlaps. No bounce, no gravity.</summary>
    static class Physics
    {
        internal static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

        internal static void Step(float dt)
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                boxes.AddRange(go.GetComponents<BoxCollider>());
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic) Move(body, dt);
            }
            HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Unlike Unity, a trigger pair needs no Rigidbody here, colliders under one
                    // root never meet, and only BoxColliders take part.
                    if (a.isTrigger && b.isTrigger || a.transform.root == b.transform.root || !Overlap(a, b)) continue;
                    Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
                    bool known = contacts.Contains(pair);
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add(pair);
                        Send(a.gameObject, known ? "OnTriggerStay" : "OnTriggerEnter", b);
                        Send(b.gameObject, known ? "OnTriggerStay" : "OnTriggerEnter", a);
                    }
                    else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
                    {
                        now.Add(pair);
                        // Only OnCollisionEnter is sent and no body is stopped; Unity also sends
                        // OnCollisionStay and OnCollisionExit and resolves the contact.
                        if (known) continue;
                        Send(Body(a), "OnCollisionEnter", new Collision { gameObject = Body(b) });
                        Send(Body(b), "OnCollisionEnter", new Collision { gameObject = Body(a) });
                    }
                }
            }
            foreach (Tuple<BoxCollider, BoxCollider> pair in contacts)
            {
                if (now.Contains(pair) || !pair.Item1.isTrigger && !pair.Item2.isTrigger) continue;
                Send(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                Send(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
            }
            contacts = now;
        }

        static void Move(Rigidbody body, float dt)
        {
            float force = 0;
            bool wheeled = false;
            foreach (GameObject go in Engine.Tree(body.gameObject))
            {
                if (!go.activeInHierarchy) continue;
                foreach (WheelCollider wheel in go.GetComponents<WheelCollider>())
                {
                    wheeled = true;
                    force += wheel.motorTorque - wheel.brakeTorque;
                }
            }
            Vector3 forward = body.transform.forward;
            float speed = Vector3.Dot(body.velocity, forward);
            float change = force / body.mass * dt;
            if (change < 0 && speed + change < 0) change = Math.Min(-speed, 0);
            // Wheels grip: a wheeled body moves along its forward axis, never sideways.
            Vector3 velocity = wheeled ? forward * (speed + change) : body.velocity + forward * change;
            body.velocity = velocity * Math.Max(0, 1 - body.drag * dt);
            body.transform.position += body.velocity * dt;
        }

        static GameObject Body(Collider c)
        {
            Rigidbody body = c.attachedRigidbody;
            return body != null ? body.gameObject : c.gameObject;
        }

        /// <summary>
        /// Boxes are compared axis-aligned, ignoring rotation, unlike Unity's oriented BoxCollider.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
            Vector3 sa = Vector3.Scale(a.transform.lossyScale, a.size), sb = Vector3.Scale(b.transform.lossyScale, b.size);
            return Math.Abs(ca.x - cb.x) * 2 < sa.x + sb.x && Math.Abs(ca.y - cb.y) * 2 < sa.y + sb.y && Math.Abs(ca.z - cb.z) * 2 < sa.z + sb.z;
        }

        static void Send(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Send(mb, message, arg);
        }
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
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>Whether a pointer reaches this graphic.</summary>
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Placeholder: the game only names this namespace.</summary>
    public static class Advertisement
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Placeholder: the game only names this namespace.</summary>
    public static class CrossPlatformInputManager
    {
    }
}
