// Stand-in for the Unity engine, not the engine: navigation, scenes, the event system and UI widgets.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    // Walks straight to its destination on the ground, at speed.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        private Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        public float remainingDistance
        {
            get
            {
                Vector3 d = destination - transform.position;
                d.y = 0;
                return d.magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            Vector3 d = destination - transform.position;
            d.y = 0;
            if (!isStopped && d.magnitude > 0)
                transform.position += d * Math.Min(1, speed * Time.deltaTime / d.magnitude);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's build settings: each scene's name and the code that builds it.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string activeScene;
        internal static string pending;

        public static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name))
                pending = name;
            else
                Debug.LogError("Scene '" + name + "' is not in the build settings");
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // True in the frame of a UI button click.
        internal static bool overUI;

        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return overUI;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
