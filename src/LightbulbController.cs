/*
 * Each frame, aims this object at the world point (0, 0, player z).
 */
using UnityEngine;

public class LightbulbController : MonoBehaviour
{
    public Transform Player;

    private void Start()
    {
        Player = PLAYER_Controller.Instance.transform;
    }

    private void Update()
    {
        transform.LookAt(new Vector3(0, 0, Player.position.z));
    }
}
