// Stand-in for the Unity engine, not the engine: the frame loop that the host runs, one call a frame.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static float step = 0.05f;
        // The host's look at the scripts after the input and before Update, when the radio flags are up.
        public static Action beforeUpdate;
        internal static readonly List<(Object, float)> destroyQueue = new List<(Object, float)>();
        private static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        // The components of that type on active objects, in creation order.
        internal static List<T> All<T>() where T : Component
        {
            List<T> all = new List<T>();
            foreach (GameObject g in SceneManager.objects.ToArray())
                if (g.activeSelf)
                    all.AddRange(g.components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c));
            return all;
        }

        // One frame: button is the mouse button pressed in it (-1 for none), uiButton a UI button clicked in it.
        public static void Frame(int button = -1, bool shift = false, Action uiButton = null)
        {
            Time.deltaTime = step;
            Input.button = uiButton != null ? 0 : button;
            Input.shift = shift;
            EventSystem.overUI = uiButton != null;

            foreach (MonoBehaviour b in All<MonoBehaviour>())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }

            Triggers();

            if (button == 0 && uiButton == null && Camera.main)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit))
                    hit.transform.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }

            uiButton?.Invoke();
            beforeUpdate?.Invoke();

            foreach (string method in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour b in All<MonoBehaviour>())
                    if (b.started && b)
                        b.Call(method);

            Time.time += step;
            foreach ((Object o, float at) in destroyQueue.ToArray())
            {
                if (at < Time.time)
                {
                    destroyQueue.Remove((o, at));
                    if (o)
                        o.Remove();
                }
            }

            if (SceneManager.pending != null)
            {
                foreach (GameObject g in SceneManager.objects.ToArray())
                    g.Remove();
                SceneManager.activeScene = SceneManager.pending;
                SceneManager.pending = null;
                SceneManager.scenes[SceneManager.activeScene]();
            }

            Input.button = -1;
            EventSystem.overUI = false;
        }

        // Enter on the first frame two colliders overlap, Stay on each frame, Exit when they part; one must be a trigger.
        private static void Triggers()
        {
            List<SphereCollider> spheres = All<SphereCollider>();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                    if ((spheres[i].isTrigger || spheres[j].isTrigger) && spheres[i].Overlaps(spheres[j]))
                        now.Add((spheres[i], spheres[j]));

            foreach (var pair in now)
            {
                if (!touching.Contains(pair))
                    Send("OnTriggerEnter", pair);
                Send("OnTriggerStay", pair);
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Send("OnTriggerExit", pair);
            touching = now;
        }

        private static void Send(string method, (SphereCollider a, SphereCollider b) pair)
        {
            pair.a.SendMessage(method, pair.b, SendMessageOptions.DontRequireReceiver);
            pair.b.SendMessage(method, pair.a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
