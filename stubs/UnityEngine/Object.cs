// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: the object model, the
// scene hierarchy and the lifecycle that the game's scripts rely on, no more. Player.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// The first component of the type on an active object, in hierarchy order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.Objects(SceneManager.roots, false).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    /// <summary>
    /// Gets Awake, OnEnable, Start, Update, OnGUI and OnDisable called on its private methods, as
    /// Unity calls them.
    /// </summary>
    public class Behaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private bool enabledSelf = true;
        private bool awoken;
        internal bool live, started;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf != value)
                {
                    enabledSelf = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Calls Awake, OnEnable or OnDisable where the object's state asks for it.
        /// </summary>
        internal void Refresh()
        {
            if (Player.loading)
            {
                return;
            }

            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Call("Awake");
            }

            if (live != (gameObject.activeInHierarchy && enabledSelf))
            {
                live = !live;
                Player.enabling |= live;
                Call(live ? "OnEnable" : "OnDisable");
            }
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), methodName), out method))
            {
                method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), methodName)] = method;
            }

            if (method != null)
            {
                Player.Run(() => method.Invoke(this, method.GetParameters().Length == 0 ? null : args));
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; Player resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(new Player.Routine { owner = this, body = routine });
        }

        public void StopAllCoroutines()
        {
            Player.routines.RemoveAll(r => r.owner == this);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.repeats.Add(new Player.Repeat { owner = this, method = methodName, next = Player.now + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Player.repeats.RemoveAll(r => r.owner == this);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelfValue = true;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>
        /// A new root of the active scene. Naming RectTransform among the components gives it one in
        /// place of a Transform, as on a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            SceneManager.roots.Add(transform);

            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return Player.Objects(SceneManager.roots, false).FirstOrDefault(g => g.name == name);
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue != value)
            {
                activeSelfValue = value;
                Player.Refresh(transform);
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
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Searches this object and its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }

            return Player.Objects(new[] { transform }, false).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Calls the method on every behaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // If no behaviour has the method, nothing happens and nothing is reported, unlike
            // Unity, whose default SendMessage logs an error when nothing receives the message.
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Each position here stands alone and does not change when the parent moves, unlike Unity,
        /// where position is in world space and children move with their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return Siblings().IndexOf(this);
        }

        public void SetParent(Transform newParent)
        {
            Siblings().Remove(this);
            parent = newParent;
            Siblings().Add(this);
            Player.Refresh(this);
        }

        /// <summary>
        /// Adds the Euler degrees, each kept within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            // The angles are added one axis at a time, unlike Unity, which composes the turn as a
            // rotation about the object's local axes.
            eulerAngles = new Vector3((eulerAngles.x + eulers.x + 360f) % 360f, (eulerAngles.y + eulers.y + 360f) % 360f, (eulerAngles.z + eulers.z + 360f) % 360f);
        }

        private List<Transform> Siblings()
        {
            return parent == null ? SceneManager.roots : parent.children;
        }
    }

    public class RectTransform : Transform
    {
    }
}
