/*
 * Sets a skill object's damage and cost from its tag when it wakes, then reports cost, hits and
 * the end of the skill to FIGHT_Controller.Instance. Receiver is filled either by trigger contacts
 * or by CrossLink and FangLink just before SkillHit passes Damage on, and it goes back to "None"
 * when the skill ends. Attacker is the name of the object two levels up the hierarchy, and it
 * identifies the user in every cost and end call.
 */
using UnityEngine;

public class SkillHelperController : MonoBehaviour
{
    public int Damage;
    public int Cost;
    public string Attacker;
    public string Receiver;

    void Awake()
    {
        // Requires a parent that itself has a parent, otherwise transform.parent.parent is null
        // here.
        Attacker = transform.parent.parent.name;
        Receiver = "None";

        // A tag not listed in this chain leaves Damage and Cost at whatever values they already
        // hold.
        if (transform.tag == "Empty")
        {
            Damage = 0;
            Cost = 0;
        }
        else if (transform.tag == "Slash")
        {
            Damage = 15;
            Cost = 10;
        }
        else if (transform.tag == "Shoot")
        {
            Damage = 10;
            Cost = 20;
        }
        else if (transform.tag == "Heal")
        {
            Damage = 0;
            Cost = 15;
        }
        else if (transform.tag == "Wave")
        {
            Damage = 35;
            Cost = 70;
        }
        else if (transform.tag == "Back")
        {
            Damage = 5;
            Cost = 5;
        }
        else if (transform.tag == "Cross")
        {
            Damage = 20;
            Cost = 40;
        }
        else if (transform.tag == "Fang")
        {
            Damage = 5;
            Cost = 25;
        }
    }
    //START A DAMAGE OR HIT:

    public void SkillCost()
    {
        FIGHT_Controller.Instance.Cost(Cost, Attacker);
    }

    public void SkillHit()
    {
        // Fang triggers its extra effect before the damage call, so both happen on every Fang hit.
        if(transform.tag == "Fang")
        {
            FIGHT_Controller.Instance.FangEffect();
        }
        FIGHT_Controller.Instance.Damage(Damage, Receiver);
    }

    public void SkillEnd()
    {
        // Clearing Receiver keeps the previous target from carrying over into the next use of this
        // object.
        Receiver = "None";
        gameObject.SetActive(false);
        FIGHT_Controller.Instance.EndAttackingMode(Attacker);
    }

    public void HealEnd()
    {
        Receiver = "None";
        gameObject.SetActive(false);
        FIGHT_Controller.Instance.EndHeal(Attacker);
    }

    //START A DAMAGE IF A COLLIDER IS TOUCHED:

    public void OnTriggerEnter(Collider SkillTrigger)
    {
        // Receiver records any collider touched, walls included, but damage is sent only for the
        // names ENEMY or CHIP.
        Receiver = SkillTrigger.name;

        if (transform.tag == "Slash")
        {
            if (SkillTrigger.name == "ENEMY" || SkillTrigger.name == "CHIP")
            {
                SkillHit();
            }
        }

        // Shoot ends on its first qualifying hit or on a Wall-tagged collider, while Slash, Wave
        // and Back stay active and can hit every qualifying contact.
        if (transform.tag == "Shoot")
        {
            if (SkillTrigger.name == "ENEMY" || SkillTrigger.name == "CHIP")
            {
                SkillHit();
                SkillEnd();
            }
            else if (SkillTrigger.tag == "Wall")
            {
                SkillEnd();
            }
        }

        if (transform.tag == "Wave")
        {
            if (SkillTrigger.name == "ENEMY" || SkillTrigger.name == "CHIP")
            {
                SkillHit();
            }
        }

        if (transform.tag == "Back")
        {
            if (SkillTrigger.name == "ENEMY" || SkillTrigger.name == "CHIP")
            {
                SkillHit();
            }
        }
    }

    /// <summary>
    /// Cross and Fang have no trigger branch, so their target name must arrive through these link
    /// methods.
    /// </summary>
    public void CrossLink(string CrossCollision)
    {
        Receiver = CrossCollision;
        SkillHit();
    }

    public void FangLink(string FangCollision)
    {
        Receiver = FangCollision;
        SkillHit();
    }
}
