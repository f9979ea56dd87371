// A stand-in of the Unity engine, written for this project: Unity can't run here. The Engine is the
// part that Unity runs by itself: it wakes the scene, runs its frames, holds the keys and records
// what a player would see and hear, for the start program to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public float Wake;
        }

        internal class Repeat
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Next;
            public float Rate;
        }

        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Repeat> Invokes = new List<Repeat>();
        static readonly List<Routine> Routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> Touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        static bool Loaded;

        internal static int FrameCount { get; private set; }

        /// <summary>
        /// ("sound", object), ("show" or "hide", object), ("text", object, its text), ("level", mixer
        /// level, its value), ("log", line) and ("url", address), in the order they happened.
        /// </summary>
        public static readonly List<(string Kind, string Name, string Value)> Records = new List<(string Kind, string Name, string Value)>();

        internal static void Record(string kind, string name, string value = null)
        {
            Records.Add((kind, name, value));
        }

        /// <summary>Destroys the scene that was built before, so that a new one can be.</summary>
        public static void Unload()
        {
            foreach (Component Part in Components)
            {
                Part.Destroyed = true;
                Part.gameObject.Destroyed = true;
            }
            Components.Clear();
            Invokes.Clear();
            Routines.Clear();
            Touching.Clear();
            Records.Clear();
            FrameCount = 0;
            Loaded = false;
            Input.Held = null;
            Input.Before = null;
        }

        /// <summary>Once the scene is built: Awake then OnEnable of every visible behaviour.</summary>
        public static void Load()
        {
            Loaded = true;
            foreach (Component Part in Components.ToList())
            {
                if (Part.IsActive)
                {
                    Wake(Part);
                }
            }
        }

        /// <summary>Holds the key for the given seconds, at least a frame, then lets it go.</summary>
        public static void Press(KeyCode key, float seconds)
        {
            Input.Held = key;
            Run(Math.Max(seconds, Time.deltaTime));
            Input.Held = null;
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds * 60); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Start, then Update and FixedUpdate of the behaviours visible when the frame began, then
        /// the coroutines and invokes that are due, the animations and effects, and the triggers.
        /// </summary>
        static void Frame()
        {
            FrameCount++;
            List<MonoBehaviour> Visible = Components.OfType<MonoBehaviour>().Where(Behaviour => Behaviour.IsActive).ToList();
            foreach (MonoBehaviour Behaviour in Visible)
            {
                if (!Behaviour.Started && Behaviour.IsActive)
                {
                    Behaviour.Started = true;
                    Call(Behaviour, "Start");
                }
            }
            foreach (MonoBehaviour Behaviour in Visible)
            {
                if (Behaviour.IsActive)
                {
                    Call(Behaviour, "Update");
                    Call(Behaviour, "FixedUpdate");
                }
            }
            foreach (Routine Routine in Routines.ToList())
            {
                if (Routine.Frame < FrameCount && Routine.Wake <= Time.time + 1e-4f && Routines.Contains(Routine))
                {
                    Step(Routine);
                }
            }
            foreach (Repeat Invoke in Invokes.ToList())
            {
                if (Invoke.Next <= Time.time + 1e-4f && Invokes.Contains(Invoke))
                {
                    Invoke.Next += Invoke.Rate;
                    Call(Invoke.Owner, Invoke.Method);
                }
            }
            foreach (Component Part in Components.ToList())
            {
                if (Part.IsActive)
                {
                    Part.Tick();
                }
            }
            Triggers();
            Input.Before = Input.Held;
        }

        static void Wake(Component Part)
        {
            if (Part is MonoBehaviour Behaviour)
            {
                if (!Behaviour.Awoken)
                {
                    Behaviour.Awoken = true;
                    Call(Behaviour, "Awake");
                }
                Call(Behaviour, "OnEnable");
            }
            else
            {
                Part.Shown();
            }
        }

        internal static void Shown(GameObject target)
        {
            if (!Loaded)
            {
                return;
            }
            foreach (Component Part in Components.ToList())
            {
                Transform Holder = Part.transform;
                while (Holder != null && Holder != target.transform)
                {
                    Holder = Holder.parent;
                }
                if (Holder != null && Part.IsActive)
                {
                    Wake(Part);
                }
            }
        }

        internal static void Hidden()
        {
            Routines.RemoveAll(Routine => !Routine.Owner.gameObject.activeInHierarchy);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine Routine = new Routine { Owner = owner, Body = body };
            Routines.Add(Routine);
            Step(Routine);
        }

        static void Step(Routine Routine)
        {
            Routine.Frame = FrameCount;
            if (!Routine.Body.MoveNext())
            {
                Routines.Remove(Routine);
                return;
            }
            Routine.Wake = Time.time + (Routine.Body.Current is WaitForSeconds Wait ? Wait.Seconds : 0);
        }

        /// <summary>
        /// OnTriggerEnter on both objects when two visible colliders begin to overlap, and
        /// OnTriggerExit when they part.
        /// </summary>
        static void Triggers()
        {
            List<BoxCollider> Boxes = Components.OfType<BoxCollider>().Where(Box => Box.IsActive).ToList();
            Vector3[] Centre = Boxes.Select(Box => Box.transform.position).ToArray();
            Vector3[] Reach = Boxes.Select(Box => Box.Extents()).ToArray();
            var Now = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < Boxes.Count; i++)
            {
                for (int j = i + 1; j < Boxes.Count; j++)
                {
                    Vector3 Gap = Centre[i] - Centre[j];
                    Vector3 Room = Reach[i] + Reach[j];
                    // Boxes that only touch do not overlap.
                    if (Math.Abs(Gap.x) < Room.x - 1e-4f && Math.Abs(Gap.y) < Room.y - 1e-4f && Math.Abs(Gap.z) < Room.z - 1e-4f)
                    {
                        Now.Add((Boxes[i], Boxes[j]));
                    }
                }
            }
            HashSet<(BoxCollider, BoxCollider)> Before = Touching;
            Touching = new HashSet<(BoxCollider, BoxCollider)>(Now);
            foreach ((BoxCollider A, BoxCollider B) in Now)
            {
                if (!Before.Contains((A, B)))
                {
                    Send(A.gameObject, "OnTriggerEnter", B);
                    Send(B.gameObject, "OnTriggerEnter", A);
                }
            }
            foreach ((BoxCollider A, BoxCollider B) in Before)
            {
                if (!Touching.Contains((A, B)) && A.IsActive && B.IsActive)
                {
                    Send(A.gameObject, "OnTriggerExit", B);
                    Send(B.gameObject, "OnTriggerExit", A);
                }
            }
        }

        /// <summary>Calls the method, where it has one, on each behaviour of the object.</summary>
        internal static void Send(GameObject target, string method, params object[] args)
        {
            foreach (Component Part in target.Components.ToList())
            {
                if (Part is MonoBehaviour Behaviour)
                {
                    Call(Behaviour, method, args);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            if (!Methods.TryGetValue((behaviour.GetType(), method), out MethodInfo Info))
            {
                Info = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(Found => Found.Name == method && Found.GetParameters().Length == args.Length);
                Methods[(behaviour.GetType(), method)] = Info;
            }
            Info?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
