// Stand-in for the Unity engine's UnityEngine namespace: only the types and members that the game,
// its scene and its console call, doing that work in plain .NET. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be copied here, and the copy has no parent and keeps the
        /// original's name; Unity also clones components and assets and adds (Clone) to the name.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Copy(null);
        }

        /// <summary>
        /// Only unparents a GameObject at once, leaving it alive and usable; Unity destroys the
        /// object after the current Update loop and also takes components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).transform.SetParent(null, false);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<Component> Components => components;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            foreach (Component component in components.Where(c => c is not Transform))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        /// <summary>
        /// Looks only at direct children by whole name; Unity also accepts a slash-separated path.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        // A copy, so that children can be destroyed while they are enumerated.
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal List<IEnumerator> coroutines = new List<IEnumerator>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.coroutines = new List<IEnumerator>();
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>A named blank placeholder picture.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public record struct Color(float r, float g, float b, float a = 1f);

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>A folder that exists whenever it is asked for; the tests point it at one of their own.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set => path = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
