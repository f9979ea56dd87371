/*
 * Records the name of each collider entering the trigger and reports any named ENEMY to the
 * parent's SkillHelperController.
 */
using UnityEngine;

public class CrossHelperController : MonoBehaviour {
    public string CollisionObject;

    void Awake() {
        CollisionObject = "None";
    }
    public void OnTriggerEnter(Collider SkillTrigger) {        
        CollisionObject = SkillTrigger.name;
        if(SkillTrigger.name == "ENEMY") {
            transform.parent.GetComponent<SkillHelperController>().CrossLink(CollisionObject);
        }
    }
}
