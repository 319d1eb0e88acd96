// Stand-in for Unity's player loop: not a Unity name. The host (example/, tests/) calls Frame once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<Transform> roots = new List<Transform>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static int frameCount;

        static bool Live(MonoBehaviour behaviour) => behaviour != null && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// One frame of 1/60 s with these keys pressed in it: the trigger pass, Start then Update
        /// on every active behaviour, a step of each coroutine, then the destroys of the frame.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.down = keys;
            Physics2D.Step();
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Live))
            {
                behaviour.Call("Update");
            }
            foreach (var entry in routines.ToArray())
            {
                if (entry.frame == frameCount)
                {
                    continue;
                }
                // Unity stops the coroutines of an object that is switched off.
                if (!Live(entry.owner) || !entry.routine.MoveNext())
                {
                    routines.Remove(entry);
                }
            }
            foreach (GameObject gameObject in doomed.ToArray())
            {
                gameObject.transform.SetParent(null);
                roots.Remove(gameObject.transform);
                foreach (Transform part in gameObject.transform.GetComponentsInChildren<Transform>(true))
                {
                    part.gameObject.destroyed = true;
                }
            }
            doomed.Clear();
            frameCount++;
        }

        /// <summary>
        /// Calls Awake once on each behaviour that has become active in the scene.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.inScene)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.transform.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }
    }
}
