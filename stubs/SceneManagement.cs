// Stand-in for the scene that the Unity player loads and the frame loop it runs, which no project file has:
// Awake on each behaviour, then Start, then each frame Update, one step of each running coroutine, and OnGUI,
// called by name, private ones too, on the behaviours of active objects. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        readonly List<GameObject> rootObjects = new List<GameObject>();
        readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public GameObject Add(GameObject root)
        {
            rootObjects.Add(root);
            return root;
        }

        public void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = rootObjects.SelectMany(Behaviours).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(awoken.Add).ToList())
            {
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(started.Add).ToList())
            {
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                foreach (var routine in behaviour.coroutines.ToList())
                {
                    if (!routine.MoveNext())
                    {
                        behaviour.coroutines.Remove(routine);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "OnGUI");
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject gameObject)
        {
            if (!gameObject.activeSelf)
            {
                return Enumerable.Empty<MonoBehaviour>();
            }
            return gameObject.Components.OfType<MonoBehaviour>()
                .Concat(gameObject.transform.Cast<Transform>().SelectMany(child => Behaviours(child.gameObject)));
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            if (behaviour.gameObject.activeInHierarchy)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
