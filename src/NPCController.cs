/*
 * A coroutine that turns the object by angle degrees about RotateVector, easing from the start
 * rotation to the end over 1/RotateSpeed seconds, which is half a second at the default of 2.
 */
using System.Collections;
using UnityEngine;

public class NPCController : MonoBehaviour
{
    public float RotateSpeed = 2f;
    public Vector3 RotateVector = Vector3.up;

    public IEnumerator NPCRotate(float angle)
    {
        Quaternion start = transform.rotation;
        Quaternion end = transform.rotation;
        end *= Quaternion.Euler(RotateVector * angle);

        float time_elapsed = 0f;
        while (time_elapsed < 1)
        {
            transform.rotation = Quaternion.Slerp(start, end, time_elapsed);
            time_elapsed += RotateSpeed * Time.deltaTime;
            yield return null;
        }
        // Snaps to the exact end, because the loop stops before its progress reaches 1.
        transform.rotation = end;
    }
}
