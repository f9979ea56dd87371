using UnityEngine;

/// <summary>
/// Scene-wide singleton that runs the fights between the chip and a thug on the board in FIGHT. It
/// sits on an object that is always active, since the vendor teaches skills outside fights too.
/// </summary>
public class FIGHT_Controller : MonoBehaviour
{
    public GameObject FIGHT;
    public CHIP_Controller CC;
    public ENEMY_Controller EC;

    private static FIGHT_Controller instance;
    public static FIGHT_Controller Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void EnterFightMode()
    {
        FIGHT.SetActive(true);
        CC.SetInformation();
        CC.SetPosition();
        CC.SetStats();
        CC.SetSkills();
        EC.SetInformation();
        EC.SetEnemy();
        EC.SetPosition();
        CC.ForwardLine();
        // The ambient level is dimmed while fighting and restored in ExitFightMode.
        OptionsController.Instance.HalfAmbient();
    }

    /// <summary>
    /// The chip learns each skill used on it, and Fang from the vendor.
    /// </summary>
    public void LearnSkill(string Skill)
    {
        if (!MENU_Controller.Instance.LearnedSkill.Contains(Skill))
        {
            MENU_Controller.Instance.LearnedSkill.Add(Skill);
        }
    }

    public void Cost(int Cost, string Attacker)
    {
        if (Attacker == "CHIP")
        {
            CC.CurrentStamina -= Cost;
            if (CC.CurrentStamina < 0)
            {
                CC.CurrentStamina = 0;
            }
        }
        else if (Attacker == "ENEMY")
        {
            EC.CurrentStamina -= Cost;
            if (EC.CurrentStamina < 0)
            {
                EC.CurrentStamina = 0;
            }
        }
    }

    /// <summary>
    /// Whole numbers, worked left to right: the enemy loses Damage x Strength / Spirit x its
    /// DamageMultiplier, found first from where the chip stands; the chip loses Damage x Strength /
    /// Spirit and its NoDamageBonus.
    /// </summary>
    public void Damage(int Damage, string Receiver)
    {
        if (Receiver == "ENEMY")
        {
            EC.FindMultiplier();
            EC.CurrentHealth -= Damage * CC.Strength / EC.Spirit * EC.DamageMultiplier;
            if (EC.CurrentHealth <= 0)
            {
                EC.CurrentHealth = 0;
                Defeat(EC.transform, EC.DefeatParticle.gameObject);
            }
        }
        else if (Receiver == "CHIP")
        {
            CC.CurrentHealth -= Damage * EC.Strength / CC.Spirit;
            CC.NoDamageBonus = false;
            if (CC.CurrentHealth <= 0)
            {
                CC.CurrentHealth = 0;
                Defeat(CC.transform, CC.DefeatParticle.gameObject);
            }
        }
    }

    /// <summary>
    /// The model (child 0) hides and the defeat effect shows; its ChipParticleEndController calls
    /// ExitFightMode once it has played.
    /// </summary>
    void Defeat(Transform Fighter, GameObject Particle)
    {
        Fighter.GetChild(0).gameObject.SetActive(false);
        Particle.SetActive(true);
    }

    /// <summary>
    /// The enemy stops until ENEMY_Controller.Update has counted NoMoveEffectTime up.
    /// </summary>
    public void FangEffect()
    {
        EC.Master = false;
        EC.NoMoveEffectTime = 0;
    }

    public void EndAttackingMode(string Attacker)
    {
        if (Attacker == "CHIP")
        {
            CC.mode = CHIP_Controller.ChipMode.STILL;
            CC.ForwardLine();
        }
        else if (Attacker == "ENEMY")
        {
            EC.mode = ENEMY_Controller.EnemyMode.STILL;
        }
    }

    public void EndHeal(string Attacker)
    {
        if (Attacker == "CHIP")
        {
            CC.CurrentHealth += CC.Spirit * 10;
            if (CC.CurrentHealth > CC.MaxHealth)
            {
                CC.CurrentHealth = CC.MaxHealth;
            }
        }
        else if (Attacker == "ENEMY")
        {
            EC.CurrentHealth += EC.Spirit * 10;
            if (EC.CurrentHealth > EC.MaxHealth)
            {
                EC.CurrentHealth = EC.MaxHealth;
            }
        }
        EndAttackingMode(Attacker);
    }

    /// <summary>
    /// A win brings the enemy's sugar, doubled without damage taken, and the next thug; a loss costs
    /// 25 sugar where there is any. The sugar dialogue's end brings the level back.
    /// </summary>
    public void ExitFightMode()
    {
        CC.DefeatParticle.gameObject.SetActive(false);
        EC.DefeatParticle.gameObject.SetActive(false);
        // The enemy strikes on until the effect ends; a skill left on would play again in the next fight.
        EC.K.SetActive(false);
        EC.L.SetActive(false);
        EC.O.SetActive(false);
        EC.P.SetActive(false);
        FIGHT.SetActive(false);
        OptionsController.Instance.RegularAmbient();
        if (EC.CurrentHealth <= 0)
        {
            int Sugar = EC.Sugar;
            if (CC.NoDamageBonus)
            {
                Sugar *= 2;
            }
            MENU_Controller.Instance.UpdateSugar("Add", Sugar);
            PreFightController.Instance.EnemyIndex = (PreFightController.Instance.EnemyIndex + 1) % 3;
            PLAYER_Controller.Instance.EnterDialogue("+" + Sugar, "Sugar");
        }
        else if (MENU_Controller.Instance.PlayerSugar > 0)
        {
            MENU_Controller.Instance.UpdateSugar("Substract", 25);
            PLAYER_Controller.Instance.EnterDialogue("-25", "Sugar");
        }
        else
        {
            PLAYER_Controller.Instance.EnterDialogue("0", "Sugar");
        }
    }
}
