/*
 * Plays a particle system on start; once playback passes 1.9 seconds, it stops it and asks the
 * fight controller to leave fight mode.
 */
using UnityEngine;

public class ChipParticleEndController : MonoBehaviour {
    public ParticleSystem system;

    void Start() {        
        if(system == null)
        {
            system = GetComponent<ParticleSystem>();
        }

        if(system == null)
        {
            enabled = false;
            return;
        }
        
        system.Play();
    }

    void Update() {
        // Stop clears isPlaying, so ExitFightMode is called once per playback.
        if(system.time > 1.9f && system.isPlaying) {
            system.Pause();
            system.Stop();
            FIGHT_Controller.Instance.ExitFightMode();
        }
    }
}
