/*
 * Stores the name of each trigger this object enters and passes enemy hits on to the parent's
 * skill helper.
 */
using UnityEngine;

public class FangHelperController : MonoBehaviour
{
    public string CollisionObject;

    private void Awake()
    {
        CollisionObject = "None";
    }

    public void OnTriggerEnter(Collider SkillTrigger)
    {
        CollisionObject = SkillTrigger.name;
        // Only colliders named ENEMY are forwarded.
        if (SkillTrigger.name == "ENEMY")
        {
            transform.parent.GetComponent<SkillHelperController>().FangLink(CollisionObject);
        }
    }
}
