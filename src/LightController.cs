/*
 * Coroutine that eases the object through angle degrees about RotateVector from its current
 * rotation, taking 1/RotateSpeed seconds, or half a second at 2.
 */
using System.Collections;
using UnityEngine;

public class LightController : MonoBehaviour
{
    public float RotateSpeed = 2.0f;
    public Vector3 RotateVector = Vector3.up;

    public IEnumerator LightRotate(float angle)
    {
        Quaternion from = transform.rotation;
        Quaternion to = transform.rotation;
        // Multiplying on the right applies the turn in local space.
        to *= Quaternion.Euler(RotateVector * angle);

        float elapsed = 0.0f;
        while (elapsed < 1.0f)
        {
            transform.rotation = Quaternion.Slerp(from, to, elapsed);
            elapsed += RotateSpeed * Time.deltaTime;
            yield return null;
        }
        // The loop exits before reaching the target, so this snaps to it exactly.
        transform.rotation = to;
    }
}
