using UnityEngine;
using Xunit;
using static Game;

public class TalkTests
{
    [Fact]
    public void AnNpcTypesItsLinesAndRaisesCompletionOnlyTheFirstTime()
    {
        Start();
        Scene.Play("wo");
        Assert.Equal("Victoria", Player.DC.Selected);
        Assert.NotEqual("Ow sweetie, can you do me a favour?", Said);
        Scene.Play("o");
        Assert.Equal("Ow sweetie, can you do me a favour?", Said);
        Scene.Play("o");
        Assert.Equal(1, Player.DC.Index);
        Close();
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
        Assert.Equal("10%", Menu.Completion.text);
        Scene.Play("o");
        Close();
        Assert.Equal("10%", Menu.Completion.text);
    }

    [Fact]
    public void TheStickerIsTakenAndTheAirVentAndRadioSpeak()
    {
        Start();
        Scene.Play("swwdwawo");
        Read();
        Assert.Equal("This is nice, I will take it with me", Said);
        Close();
        Assert.False(Level("Sticker").activeSelf);
        Assert.Equal(1, Heard("Sticker"));
        Assert.Equal("10%", Menu.Completion.text);

        Scene.Play("swdwwwwwdo");
        Assert.Equal("AirVent", Player.DC.Selected);
        Close();
        Scene.Play("dwdwwwdo");
        Assert.Equal("Radio", Player.DC.Selected);
        Close();
        Assert.True(Typed("I like it"));
        Assert.Equal("20%", Menu.Completion.text);
    }
}
