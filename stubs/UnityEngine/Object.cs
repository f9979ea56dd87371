// A stand-in of the Unity engine, written for this project: Unity can't run here. It holds only the
// members that the game's scripts and the start program call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string ObjectName;
        internal bool Destroyed;

        public virtual string name
        {
            get { return ObjectName; }
            set { ObjectName = value; }
        }

        /// <summary>
        /// Destroys a GameObject with its children and components; they then compare equal to
        /// null, as in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject Target = (GameObject)obj;
            Target.Destroyed = true;
            foreach (Component Part in Target.Components)
            {
                Part.Destroyed = true;
            }
            foreach (Transform Child in Target.transform.Children)
            {
                Destroy(Child.gameObject);
            }
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        bool Active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public bool activeSelf
        {
            get { return Active; }
        }

        public bool activeInHierarchy
        {
            get { return !Destroyed && Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// After the load, showing an object wakes what it holds at once, and hiding it stops its
        /// coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (Active == value)
            {
                return;
            }
            Active = value;
            Engine.Record(value ? "show" : "hide", name);
            if (value)
            {
                Engine.Shown(this);
            }
            else
            {
                Engine.Hidden();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Part = new T();
            Part.gameObject = this;
            Components.Add(Part);
            Engine.Components.Add(Part);
            return Part;
        }

        public T GetComponent<T>()
        {
            foreach (Component Part in Components)
            {
                if (Part is T Found)
                {
                    return Found;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual bool IsActive
        {
            get { return !Destroyed && gameObject.activeInHierarchy; }
        }

        /// <summary>Called when the object holding this becomes visible.</summary>
        internal virtual void Shown()
        {
        }

        /// <summary>Called once a frame while the object holding this is visible.</summary>
        internal virtual void Tick()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal override bool IsActive
        {
            get { return enabled && base.IsActive; }
        }
    }

    /// <summary>
    /// Its messages (Awake, OnEnable, Start, Update, FixedUpdate, OnTriggerEnter, OnTriggerExit)
    /// are called by name by the Engine's frame loop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Engine.Repeat { Owner = this, Method = methodName, Next = Time.time + time, Rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.Invokes.RemoveAll(Invoke => Invoke.Owner == this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class SerializeField : System.Attribute
    {
    }
}
