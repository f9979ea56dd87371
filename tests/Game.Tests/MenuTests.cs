/*
 * Walks the pause menu and the options screen with keys, checking the cursor, purchases, stat
 * caps, skill slots and volumes, then the end screen and the playtime display. As used here,
 * cursor entry 0 is health, 2 strength, 4 and 5 the two skill slots and 6 the options. Entries are
 * also reached by wrapping around from either end.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    static OptionsController Options
    {
        get { return OptionsController.Instance; }
    }

    /// <summary>
    /// Reads a general mixer level in decibels; it stays 0 when that name was never set.
    /// </summary>
    static float Volume(string Name)
    {
        Options.GeneralAudioMixer.GetFloat(Name, out float Value);
        return Value;
    }

    [Fact]
    public void TheMenuWrapsBuysStatsCyclesSkillsAndCloses()
    {
        Start();
        Scene.Play("p");
        Assert.True(Menu.gameObject.activeSelf);
        Assert.False(World.Level1.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.MENU, Player.mode);
        // W from entry 0 wraps to entry 6 and S from 6 wraps back to 0, so the cursor has seven
        // entries.
        Scene.Play("w");
        Assert.Equal(Menu.Position[6].position, Menu.Point.position);
        Scene.Play("s");
        Assert.Equal(Menu.Position[0].position, Menu.Point.position);

        // Buying health takes 500 sugar down to 400, shows health 110 and the next cost 200, and
        // keeps the menu open.
        Scene.Play("o");
        Read();
        Assert.Equal("Do I spend my sugar on this? O: Yes P:No", Said);
        Scene.Play("o");
        Assert.Equal(1, Heard("Gain"));
        Assert.Equal(400, Menu.PlayerSugar);
        Assert.Equal("200", Menu.CostNumber.text);
        Assert.Equal("110", Menu.HealthNumber.text);
        Assert.Equal(PLAYER_Controller.PlayerMode.MENU, Player.mode);

        // Refusing with P keeps the 400 sugar and shows a line, and one O then closes the box.
        Scene.Play("o");
        Read();
        Scene.Play("p");
        Engine.Run(2);
        Assert.Equal("Maybe I should use it for something else", Said);
        Scene.Play("o");
        Assert.False(DialogueBox.activeSelf);
        Assert.Equal(400, Menu.PlayerSugar);

        // Strength set to 99 stays 99 after a confirmed purchase, with a No and no sugar spent. At
        // 100 sugar the same entry opens no dialogue and only plays No.
        Menu.ChipStrength = 99;
        Scene.Play("sso");
        Read();
        Scene.Play("o");
        Assert.Equal(99, Menu.ChipStrength);
        Assert.Equal(400, Menu.PlayerSugar);
        Assert.Equal(1, Heard("No"));

        Menu.UpdateSugar("Substract", 300);
        Scene.Play("o");
        Assert.False(DialogueBox.activeSelf);
        Assert.Equal(2, Heard("No"));

        FIGHT_Controller.Instance.LearnSkill("Fang");
        // From entry 2, "sso" reaches entry 4 and O changes slot 0's skill. Two more presses there
        // show Empty, and entry 5 sets slot 1.
        Scene.Play("sso");
        Assert.Equal("Fang", Menu.SkillText[0].text);
        Scene.Play("oo");
        Assert.Equal("Empty", Menu.SkillText[0].text);
        Scene.Play("so");
        Assert.Equal("Fang", Menu.SkillText[1].text);

        // Entry 6 swaps the menu for the options. "dsssso" returns from there to the menu, and P
        // from the menu goes back to the level.
        Scene.Play("so");
        Assert.True(Options.gameObject.activeSelf);
        Assert.False(Menu.gameObject.activeSelf);
        Scene.Play("dsssso");
        Assert.True(Menu.gameObject.activeSelf);
        Assert.False(Options.gameObject.activeSelf);
        Scene.Play("p");
        Assert.False(Menu.gameObject.activeSelf);
        Assert.True(World.Level1.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
    }

    [Fact]
    public void OptionsLowerAndRaiseVolumesFasterWhenHeldWithinTheirClampsAndClose()
    {
        Start();
        // Opens the options through the wrap to entry 6. One O lowers the general volume from 80
        // to 79 with one Lose.
        Scene.Play("pwo");
        Scene.Play("o");
        Assert.Equal("79", Options.GeneralNumber.text);
        Assert.Equal(1, Heard("Lose"));
        // Held, the volume falls to 0, which is -80 dB, with fewer Lose sounds than steps, and No
        // plays at the clamp.
        Scene.Play("O");
        Assert.Equal("0", Options.GeneralNumber.text);
        Assert.Equal(-80, Volume("GeneralVol"), 3);
        Assert.True(Heard("Lose") < 79);
        Assert.True(Heard("No") > 0);

        // D moves to raising; held, it climbs to 100, which is 0 dB, with fewer than 100 Gain
        // sounds.
        Scene.Play("dO");
        Assert.Equal("100", Options.GeneralNumber.text);
        Assert.Equal(0, Volume("GeneralVol"), 3);
        Assert.True(Heard("Gain") < 100);

        // NoAudio sets the mixer to -80 but leaves the shown number at 100.
        Options.NoAudio();
        Assert.Equal(-80, Volume("GeneralVol"), 3);
        Assert.Equal("100", Options.GeneralNumber.text);

        Scene.Play("p");
        Assert.False(Options.gameObject.activeSelf);
        Assert.True(World.Level1.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
    }

    [Fact]
    public void SkillsCycleOnlyWithTwoLearned()
    {
        Start();
        Menu.LearnedSkill.Remove("Slash");
        // From entry 0, W three times goes to 6, 5 and then 4. With only one skill learned, O
        // leaves slot 0 as it is and plays No.
        Scene.Play("pwwwo");
        Assert.Equal("Slash", Menu.SkillText[0].text);
        Assert.Equal(1, Heard("No"));
    }
}

public class EndTests
{
    [Fact]
    public void TheLadderLeadsToTheEndScreenWhosePOpensTheFeedbackForm()
    {
        Start();
        // The ladder is shown directly, without clearing the electric box, so the end screen's
        // completion reads 0%.
        World.Show("Ladder");
        Scene.Play("awdwwo");
        Read();
        Assert.Equal("...", Said);
        Close();
        Assert.False(World.Ladder.activeSelf);
        Assert.True(World.END.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.END, Player.mode);
        EndController End = World.END.GetComponent<EndController>();
        Assert.Matches(@"^0:\d+:\d+$", End.Playtime.text);
        Assert.Equal("0%", End.Completion.text);

        Vector3 Place = Player.transform.position;
        // On the end screen W does not move the player, and P records the feedback address as an
        // opened URL.
        Scene.Play("wp");
        Assert.Equal(Place, Player.transform.position);
        Assert.Contains(Engine.Records, Record => Record.Kind == "url" && Record.Name == "https://forms.example/feedback");
    }

    [Fact]
    public void TheMenuShowsHoursMinutesAndSecondsPlayed()
    {
        Scene.Build();
        // 3724 s plus the 1.1 s run is 3725.1, whose whole seconds split into 1 h, 2 min and 5 s,
        // shown unpadded as 1:2:5.
        World.Playtime = 3724;
        Engine.Run(1.1f);
        Assert.Equal("1:2:5", Menu.Playtime.text);
    }
}
