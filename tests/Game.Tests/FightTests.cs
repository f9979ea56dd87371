/*
 * Tests the fight: entering it from the level, the chip's moves, its skills and their stamina
 * costs, the enemy's actions, and damage by side. It also tests what winning or losing does to
 * sugar, to the enemy index and to the ambient mixer level. Still starts each skill test from a
 * fresh Start with skill slot 0 set, so O uses that skill; the Fang test uses P for slot 1. Health
 * and stamina checks are written as start minus cost, with 150 as the enemy's health and 100 as
 * the chip's health and stamina.
 */
using UnityEngine;
using Xunit;
using static Game;

public class FightTests
{
    static FIGHT_Controller Fight
    {
        get { return FIGHT_Controller.Instance; }
    }

    static float Ambient()
    {
        // GetFloat leaves Value at 0 when AmbientVol has never been set on the mixer.
        OptionsController.Instance.AmbientAudioMixer.GetFloat("AmbientVol", out float Value);
        return Value;
    }

    /// <summary>Starts a fight with the enemy stopped, the chip's first skill set in the menu.</summary>
    static void Still(string Skill)
    {
        Start();
        Menu.SkillText[0].text = Skill;
        Player.EnterFight();
        // FangEffect is called directly to stop the enemy, so moves and skills are tested against
        // a still target.
        Fight.FangEffect();
    }

    [Fact]
    public void AFightWonWithoutDamageDoublesTheSugarAndBringsTheLevelBack()
    {
        Start();
        Scene.Play("dwwwo");
        Read();
        Assert.Equal("Give up", Said);
        Scene.Play("o");
        Assert.True(Fight.FIGHT.activeSelf);
        Assert.False(World.Level1.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.FIGHT, Player.mode);
        // The mixer value is in decibels. 20*log10(0.8/4) is about -13.98 during the fight and
        // 20*log10(0.8) about -1.94 after it, a quarter of the linear level; both are checked to
        // three decimals.
        Assert.Equal(20 * Mathf.Log10(0.8f / 4), Ambient(), 3);

        // The chip slashes the cell ahead as the enemy walks into it, twice before it can strike.
        Scene.Play("ooo");
        Assert.Equal(0, Fight.EC.CurrentHealth);
        Assert.False(Fight.EC.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Fight.EC.DefeatParticle.gameObject.activeSelf);
        // After the fight closes, health is back to 100 and the 500 sugar from Start has grown to
        // 700, the 200 named in the closing line. EnemyIndex is 1 after this win.
        Engine.Run(3);
        Assert.False(Fight.FIGHT.activeSelf);
        Assert.Equal(20 * Mathf.Log10(0.8f), Ambient(), 3);
        Assert.Equal(100, Fight.CC.CurrentHealth);
        Assert.Equal(700, Menu.PlayerSugar);
        Assert.Equal(1, PreFightController.Instance.EnemyIndex);
        Read();
        Assert.Equal("Now I have 200 more sugar", Said);
        Close();
        Assert.True(World.Level1.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
    }

    [Fact]
    public void AFightLostCosts25SugarOrNothingWithoutSugar()
    {
        Start();
        PreFightController.Instance.EnemyIndex = 2;
        // Enemy 2 defeats the chip without any input, and after the loss Shoot is among the
        // learned skills.
        Player.EnterFight();
        Engine.Run(8);
        Assert.Equal(0, Fight.CC.CurrentHealth);
        Assert.Contains("Shoot", Menu.LearnedSkill);
        Engine.Run(2);
        Assert.False(Fight.FIGHT.activeSelf);
        // A loss costs 25, taking sugar from 500 to 475, and EnemyIndex stays at 2.
        Assert.Equal(475, Menu.PlayerSugar);
        Assert.Equal(2, PreFightController.Instance.EnemyIndex);
        Read();
        Assert.Equal("Now I have 25 less sugar", Said);
        Close();
        Assert.True(World.Level1.activeSelf);

        // With all 475 removed, a second loss leaves sugar at 0 rather than -25, and a different
        // line is shown.
        Menu.UpdateSugar("Substract", 475);
        Player.EnterFight();
        Engine.Run(10);
        Assert.Equal(0, Menu.PlayerSugar);
        Read();
        Assert.Equal("Well, there was not much to lose", Said);
    }

    [Fact]
    public void TheEnemyShootsOnlyWhenTheChipIsAtRange()
    {
        Start();
        Menu.LearnedSkill.Remove("Slash");
        PreFightController.Instance.EnemyIndex = 2;
        Player.EnterFight();
        // The chip is placed at (0,0) of the fight grid with Slash removed. Slash coming back
        // while Shoot stays unlearned shows that enemy 2 did not shoot at this distance.
        Fight.CC.transform.localPosition = new Vector3(0, 0, -0.005f);
        Engine.Run(2);
        Assert.Contains("Slash", Menu.LearnedSkill);
        Assert.DoesNotContain("Shoot", Menu.LearnedSkill);
    }

    [Fact]
    public void DamageIsTripledFromBehindAndDoubledFromTheSide()
    {
        Still("Slash");
        // With the enemy at (0,0) and the chip one cell below, 15 becomes 75 at multiplier 1. One
        // cell to the side doubles this to 150, and one cell above triples it to 225. Health of
        // 1000 keeps the enemy alive through all three hits.
        Fight.EC.CurrentHealth = 1000;
        Fight.EC.transform.localPosition = new Vector3(0, 0, -0.005f);
        Fight.CC.transform.localPosition = new Vector3(0, -0.1f, -0.005f);
        Fight.Damage(15, "ENEMY");
        Assert.Equal(1000 - 75, Fight.EC.CurrentHealth);
        Fight.CC.transform.localPosition = new Vector3(0.1f, 0, -0.005f);
        Fight.Damage(15, "ENEMY");
        Assert.Equal(2, Fight.EC.DamageMultiplier);
        Assert.Equal(1000 - 75 - 150, Fight.EC.CurrentHealth);
        Fight.CC.transform.localPosition = new Vector3(0, 0.1f, -0.005f);
        Fight.Damage(15, "ENEMY");
        Assert.Equal(3, Fight.EC.DamageMultiplier);
        Assert.Equal(1000 - 75 - 150 - 225, Fight.EC.CurrentHealth);
    }

    [Fact]
    public void TheEnemyWalksUpAndStrikesAndTheChipLearnsTheSkill()
    {
        Start();
        Menu.LearnedSkill.Remove("Slash");
        Player.EnterFight();
        Engine.Run(4);
        // Within 4 the enemy walks to the cell just below the origin and hits the chip. The hit
        // also clears the no-damage bonus and teaches Slash.
        Assert.Equal(new Vector3(0, -0.1f, -0.005f), Fight.EC.transform.localPosition);
        Assert.True(Fight.CC.CurrentHealth < 100);
        Assert.False(Fight.CC.NoDamageBonus);
        Assert.Contains("Slash", Menu.LearnedSkill);
    }

    [Fact]
    public void TheChipMovesTurnsAndBouncesOffWallsAndTheEnemy()
    {
        Still("Slash");
        // Three steps bring the chip to (0,0.1) with the enemy in front. A fourth step is blocked
        // with NPCHit and no move.
        Scene.Play("www");
        Assert.Equal(new Vector3(0, 0.1f, -0.005f), Fight.CC.transform.localPosition);
        Assert.Equal("Enemy", Fight.CC.InFront);
        Scene.Play("w");
        Assert.Equal(1, Heard("NPCHit"));
        Assert.Equal(new Vector3(0, 0.1f, -0.005f), Fight.CC.transform.localPosition);
        Scene.Play("a");
        Assert.Equal("Left", Fight.CC.Facing);
        // Facing Left, two steps reach x -0.2 and the third hits the wall. Moves reads 10 after
        // these eight keys.
        Scene.Play("www");
        Assert.Equal(1, Heard("ScenarioHit"));
        Assert.Equal(new Vector3(-0.2f, 0.1f, -0.005f), Fight.CC.transform.localPosition);
        Assert.Equal("Wall", Fight.CC.InFront);
        Assert.Equal(10, Fight.CC.Moves);
    }

    [Fact]
    public void ShootEndsOnItsFirstHit()
    {
        Still("Shoot");
        // One shot deals 50 and costs 20 stamina. Its object is hidden after the first hit, and
        // the chip is back in STILL mode.
        Scene.Play("o");
        Assert.Equal(150 - 50, Fight.EC.CurrentHealth);
        Assert.Equal(100 - 20, Fight.CC.CurrentStamina);
        Assert.False(Fight.CC.Skills.Find("Shoot").gameObject.activeSelf);
        Assert.Equal(CHIP_Controller.ChipMode.STILL, Fight.CC.mode);
    }

    [Fact]
    public void CrossStrikesThroughItsArms()
    {
        Still("Cross");
        // After three steps forward, Cross hits for 100 at a stamina cost of 40.
        Scene.Play("wwwo");
        Assert.Equal(150 - 100, Fight.EC.CurrentHealth);
        Assert.Equal(100 - 40, Fight.CC.CurrentStamina);
    }

    [Fact]
    public void FangStopsTheEnemyUntilItsCountRunsOut()
    {
        Start();
        Menu.SkillText[1].text = "Fang";
        Player.EnterFight();
        // Slot 1 holds Fang, used with P after Engine.Run(3.5f). It deals 25 and clears Master on
        // the enemy.
        Engine.Run(3.5f);
        Scene.Play("p");
        Assert.Equal(150 - 25, Fight.EC.CurrentHealth);
        Assert.False(Fight.EC.Master);
        int Health = Fight.CC.CurrentHealth;
        // For 9 more the chip's health is unchanged. Within 2 more Master is back and the enemy
        // strikes again, so the stop ends between 9 and 11 after P.
        Engine.Run(9);
        Assert.Equal(Health, Fight.CC.CurrentHealth);
        Engine.Run(2);
        Assert.True(Fight.EC.Master);
        Assert.True(Fight.CC.CurrentHealth < Health);
    }

    [Fact]
    public void HealStopsAtMaxHealthAndSkillsNeedStaminaAndASkill()
    {
        Still("Heal");
        // Healing from 80 stops at 100 and costs 15 stamina. With 10 stamina, below that cost, O
        // changes nothing, and P with no skill in slot 1 plays No.
        Fight.CC.CurrentHealth = 80;
        Scene.Play("o");
        Assert.Equal(100, Fight.CC.CurrentHealth);
        Assert.Equal(100 - 15, Fight.CC.CurrentStamina);

        Fight.CC.CurrentStamina = 10;
        Scene.Play("o");
        Assert.Equal(10, Fight.CC.CurrentStamina);
        Assert.Equal(CHIP_Controller.ChipMode.STILL, Fight.CC.mode);
        Scene.Play("p");
        Assert.Equal(1, Heard("No"));
    }
}
