// A stand-in of the Unity engine, written for this project: Unity can't run here. A Transform
// without scale: a local position and rotation under its parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return Parent; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 Position = position;
            Quaternion Rotation = rotation;
            Parent?.Children.Remove(this);
            Parent = parent;
            Parent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = Position;
                rotation = Rotation;
            }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>A direct child by its name, or null.</summary>
        public Transform Find(string n)
        {
            // Unlike Unity, which reads a name containing '/' as a path through descendants, this
            // stub only compares each direct child's whole name.
            return Children.Find(Child => Child.name == n);
        }

        public Vector3 position
        {
            get { return Parent == null ? localPosition : Parent.rotation * localPosition + Parent.position; }
            set { localPosition = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * (value - Parent.position); }
        }

        public Quaternion rotation
        {
            get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
        }

        /// <summary>
        /// Write-only in this stub; Unity's localEulerAngles can also be read, giving the rotation
        /// back as angles in degrees.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion Turn = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * Turn;
            }
            else
            {
                rotation = Turn * rotation;
            }
        }

        /// <summary>Turns the forward axis toward the point, keeping the world's up above.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 Forward = worldPosition - position;
            if (Forward.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(Forward);
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }
}
