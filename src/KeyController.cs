/*
 * Makes a key bob and spin, and darkens it on each KeyDeactivation call until it vanishes and the
 * player is credited with it.
 */
using UnityEngine;

public class KeyController : MonoBehaviour
{
    public GameObject KeyCollider;

    public float MovementSpeed;
    public float minPos;
    public float maxPos;
    public float RotationSpeed;

    public void Start()
    {
        // These assignments replace any values set in the inspector.
        MovementSpeed = 0.5f;
        minPos = -0.2f;
        maxPos = 0.2f;
        RotationSpeed = 1f;
    }

    public void FixedUpdate()
    {
        // The world y is set outright, so the key hovers between -0.2 and 0.2 wherever it was
        // placed; at speed 0.5 one full up-and-down cycle takes four seconds.
        transform.position = new Vector3(transform.position.x, Mathf.Lerp(minPos, maxPos, Mathf.PingPong(Time.time * MovementSpeed, 1)), transform.position.z);
        transform.Rotate(0, RotationSpeed, 0, Space.World);
    }

    public void KeyDeactivation()
    {
        MeshRenderer meshRenderer = transform.GetComponent<MeshRenderer>();
        Color color = meshRenderer.materials[0].color;
        color.r -= 0.1f;
        color.g -= 0.1f;
        color.b -= 0.1f;
        meshRenderer.materials[0].color = color;
        // Only red is tested, so green or blue may already be below zero by then.
        if (color.r <= 0)
        {
            CancelInvoke();
            // After renaming and untagging, lookups by the old name or tag no longer match this
            // key.
            name = "Unnamed ";
            tag = "Untagged";
            PLAYER_Controller.Instance.Key();
            KeyCollider.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
