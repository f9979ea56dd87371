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
        OptionsController.Instance.AmbientAudioMixer.GetFloat("AmbientVol", out float Value);
        return Value;
    }

    /// <summary>Starts a fight with the enemy stopped, the chip's first skill set in the menu.</summary>
    static void Still(string Skill)
    {
        Start();
        Menu.SkillText[0].text = Skill;
        Player.EnterFight();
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
        Assert.Equal(20 * Mathf.Log10(0.8f / 4), Ambient(), 3);

        // The chip slashes the cell ahead as the enemy walks into it, twice before it can strike.
        Scene.Play("oooo");
        Assert.Equal(0, Fight.EC.CurrentHealth);
        Engine.Run(2);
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
        Player.EnterFight();
        Engine.Run(8);
        Assert.Equal(0, Fight.CC.CurrentHealth);
        Assert.Contains("Shoot", Menu.LearnedSkill);
        Engine.Run(2);
        Assert.False(Fight.FIGHT.activeSelf);
        Assert.Equal(475, Menu.PlayerSugar);
        Assert.Equal(2, PreFightController.Instance.EnemyIndex);
        Read();
        Assert.Equal("Now I have 25 less sugar", Said);
        Close();
        Assert.True(World.Level1.activeSelf);

        Menu.UpdateSugar("Substract", 475);
        Player.EnterFight();
        Engine.Run(10);
        Assert.Equal(0, Menu.PlayerSugar);
        Read();
        Assert.Equal("Well, there was not much to lose", Said);
    }
}
