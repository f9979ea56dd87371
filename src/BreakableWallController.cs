/*
 * Counts trigger entries, playing a hit sound each time; on the third it plays a whistle and
 * deactivates itself.
 */
using UnityEngine;

public class BreakableWallController : MonoBehaviour {
    int Count;

    void OnTriggerEnter(Collider other) {
        WORLD_Controller.Instance.Audio("BreakableWall");
        Count++;
        if(Count >= 3) {
            WORLD_Controller.Instance.Audio("Whistle"); 
            gameObject.SetActive(false);
        }
    }
}
