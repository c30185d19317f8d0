// A plain stand-in for the Unity engine: time, input, physics, resources, scene loads, and the
// host's part that Unity does under no public name (the scene, its frames and its records).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here, where Unity gives each frame's real duration, so Time.time simply
        /// counts frames.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Host.frames * deltaTime;
    }

    public static class Input
    {
        //host
        public static bool[] buttons = new bool[3];
        public static Dictionary<string, float> axes = new();

        public static bool GetMouseButton(int button) => buttons[button];
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws for an axis not defined in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Host.All<SphereCollider>().Where(t_collider => Vector3.Distance(t_collider.transform.position, position) <= t_collider.radius + radius).ToArray();
        }
    }

    public static class Resources
    {
        //host
        public static Dictionary<string, Object> assets = new();

        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
    }

    public static class Host
    {
        public static List<GameObject> scene = new();
        internal static HashSet<GameObject> kept = new();
        internal static HashSet<Component> started = new();
        internal static int frames;
        private static HashSet<(Collider, Collider)> m_touching = new();

        // Each frame: Start where not yet sent, FixedUpdate, the physics step, then Update.
        public static void Frames(int count = 1)
        {
            for(int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            foreach(MonoBehaviour t_behaviour in All<MonoBehaviour>())
            {
                if(started.Add(t_behaviour))
                {
                    GameObject.Call(t_behaviour, "Start", null);
                }
            }
            Send("FixedUpdate");
            foreach(Rigidbody t_body in All<Rigidbody>())
            {
                t_body.transform.position += t_body.velocity * Time.deltaTime;
            }
            HashSet<(Collider, Collider)> t_touching = new();
            foreach(SphereCollider t_trigger in All<SphereCollider>().Where(t_collider => t_collider.isTrigger))
            {
                foreach(Collider t_other in Physics.OverlapSphere(t_trigger.transform.position, t_trigger.radius))
                {
                    if(t_other != t_trigger && t_other.GetComponent<Rigidbody>() != null && t_touching.Add((t_trigger, t_other)) && !m_touching.Contains((t_trigger, t_other)))
                    {
                        // Only the trigger's object gets OnTriggerEnter here; Unity also sends it
                        // to the other collider's object.
                        t_trigger.gameObject.SendMessage("OnTriggerEnter", t_other);
                    }
                }
            }
            m_touching = t_touching;
            Send("Update");
            frames++;
        }

        // Takes the object out of the scene as an asset.
        public static GameObject Prefab(GameObject asset)
        {
            scene.Remove(asset);
            return asset;
        }

        public static void Clear()
        {
            scene.Clear();
            kept.Clear();
            m_touching.Clear();
            frames = 0;
            Input.buttons = new bool[3];
            Input.axes.Clear();
            AudioSource.heard.Clear();
            Gizmos.drawn.Clear();
        }

        internal static T[] All<T>()
        {
            return scene.Where(t_object => t_object.activeSelf).SelectMany(t_object => t_object.components.OfType<T>()).ToArray();
        }

        private static void Send(string message)
        {
            foreach(GameObject t_object in scene.ToArray())
            {
                if(t_object.activeSelf && scene.Contains(t_object))
                {
                    t_object.SendMessage(message);
                }
            }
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
        private static Scene m_active;

        public static Scene GetActiveScene() => m_active;

        public static void LoadScene(string sceneName)
        {
            // Objects are removed at once here, whereas Unity completes the load on the next
            // frame.
            Host.scene.RemoveAll(t_object => !Host.kept.Contains(t_object));
            m_active.name = sceneName;
        }
    }
}
