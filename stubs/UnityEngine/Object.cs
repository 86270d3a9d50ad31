// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): only what the project's scripts call; the messages are sent by Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No == operator is defined, so unlike in Unity a destroyed object does not compare equal to
    /// null.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// The cast means a component throws InvalidCastException here, whereas Unity clones the
        /// component's game object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject gameObject = (GameObject)original;
            return gameObject.Clone(null, gameObject.name + "(Clone)");
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject gameObject = (GameObject)(Object)original;
            return (T)(Object)gameObject.Clone(parent, gameObject.name + "(Clone)");
        }

        public static void Destroy(Object obj)
        {
            Player.destroying.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.Live<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the given types, only RectTransform is used, to pick the transform; Unity's
            // constructor adds each listed component.
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Player.scene.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Player.scene.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Player.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Player.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                {
                    Player.Send(behaviour, methodName, value);
                }
            }
        }

        internal GameObject Clone(Transform parent, string cloneName)
        {
            GameObject copy = new GameObject(cloneName);
            copy.active = false;
            copy.components.Clear();
            copy.components.AddRange(components.Select(component => component.Copy(copy)));
            copy.transform = (Transform)copy.components[0];
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(copy.transform, transform.GetChild(i).name);
            }
            copy.transform.SetParent(parent, false);
            copy.SetActive(active);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy(GameObject to)
        {
            // A shallow copy: fields keep referring to the original's objects, whereas Unity
            // remaps references within the cloned hierarchy to the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = to;
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable, as Unity's property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartCoroutine(this, (IEnumerator)Player.Send(this, methodName, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Player.coroutines.RemoveAll(coroutine => coroutine.owner == this && coroutine.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal int yieldFrame;
        internal float resumeTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
