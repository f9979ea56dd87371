// A stand-in of the Unity engine, written for this project: Unity can't run here. Box colliders
// only; every collider acts as a trigger.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>A box of the given size, centred on its object and turned with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>Half the size of the world-aligned box around the turned box.</summary>
        internal Vector3 Extents()
        {
            Quaternion Turn = transform.rotation;
            Vector3 X = Turn * new Vector3(size.x / 2, 0, 0);
            Vector3 Y = Turn * new Vector3(0, size.y / 2, 0);
            Vector3 Z = Turn * new Vector3(0, 0, size.z / 2);
            return new Vector3(
                Math.Abs(X.x) + Math.Abs(Y.x) + Math.Abs(Z.x),
                Math.Abs(X.y) + Math.Abs(Y.y) + Math.Abs(Z.y),
                Math.Abs(X.z) + Math.Abs(Y.z) + Math.Abs(Z.z));
        }

        /// <summary>
        /// Where a ray from outside the box enters it; a box that holds the origin is not hit.
        /// </summary>
        internal bool Raycast(Vector3 origin, Vector3 direction, out float distance)
        {
            Quaternion Back = Quaternion.Inverse(transform.rotation);
            Vector3 From = Back * (origin - transform.position);
            Vector3 Along = Back * direction;
            float Near = float.NegativeInfinity;
            float Far = float.PositiveInfinity;
            bool Inside = true;
            distance = 0;
            for (int Axis = 0; Axis < 3; Axis++)
            {
                float Half = size[Axis] / 2;
                Inside &= Math.Abs(From[Axis]) <= Half;
                if (Math.Abs(Along[Axis]) < 1e-7f)
                {
                    if (Math.Abs(From[Axis]) > Half)
                    {
                        return false;
                    }
                    continue;
                }
                float Enter = (-Half - From[Axis]) / Along[Axis];
                float Leave = (Half - From[Axis]) / Along[Axis];
                Near = Math.Max(Near, Math.Min(Enter, Leave));
                Far = Math.Min(Far, Math.Max(Enter, Leave));
            }
            distance = Near;
            return !Inside && Near <= Far && Near >= 0;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest visible collider within maxDistance along the direction.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction / direction.magnitude;
            foreach (Component Part in Engine.Components)
            {
                if (Part is BoxCollider Box && Box.IsActive && Box.Raycast(origin, direction, out float Distance)
                    && Distance <= maxDistance && (hitInfo.collider == null || Distance < hitInfo.distance))
                {
                    hitInfo.collider = Box;
                    hitInfo.distance = Distance;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
