/*
 * OpenChest sets the animator's IsOpen flag; DeactivateChest adds ChestSugar through the menu,
 * renames and untags the chest, and notifies the player controller.
 */
using UnityEngine;

public class ChestController : MonoBehaviour {
    public Animator ChestAnimator;
    public Transform ChestLid;
    public int ChestSugar;    

    void Start() {
        ChestAnimator = GetComponent<Animator>();
        ChestLid = transform.GetChild(0);
        // This overwrites any inspector value, so every chest pays 750.
        ChestSugar = 750;
    }
    public void OpenChest() {
        ChestAnimator.SetBool("IsOpen", true);
    }
    public void DeactivateChest() {
        MENU_Controller.Instance.UpdateSugar("Add", ChestSugar);
        name = "OpenChest";
        tag = "Untagged";
        PLAYER_Controller.Instance.Chest();
    }
}
