/*
 * Drives whole scenes through the static Game helpers, and each test calls Start first. Scene.Play
 * feeds a string of inputs and Close ends a dialogue. Said, Typed, Heard and Menu.Completion
 * expose what the game shows and counts. TalkTests covers an NPC and scene objects, and
 * VendorTests covers a sugar purchase.
 */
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
        // The line is typed out gradually, so one input is not enough to show it whole; the next
        // input completes it.
        Assert.NotEqual("Ow sweetie, can you do me a favour?", Said);
        Scene.Play("o");
        Assert.Equal("Ow sweetie, can you do me a favour?", Said);
        Scene.Play("o");
        // A further input moves the dialogue to its second line, index 1.
        Assert.Equal(1, Player.DC.Index);
        Close();
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
        // Completion gains 10% when the first conversation closes; talking to her again below
        // leaves it unchanged.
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
        // Taking the sticker hides its level object, plays its sound once and gives the first 10%.
        Assert.False(Level("Sticker").activeSelf);
        Assert.Equal(1, Heard("Sticker"));
        Assert.Equal("10%", Menu.Completion.text);

        Scene.Play("swdwwwwwdo");
        Assert.Equal("AirVent", Player.DC.Selected);
        Close();
        Scene.Play("dwdwwwdo");
        Assert.Equal("Radio", Player.DC.Selected);
        Close();
        // Closing the radio dialogue types its line, and completion reaches 20% with the sticker.
        Assert.True(Typed("I like it"));
        Assert.Equal("20%", Menu.Completion.text);
    }
}

public class VendorTests
{
    [Fact]
    public void TheVendorSellsFangFor1500SugarOnceAndOnlyWithEnoughSugar()
    {
        Start();
        Scene.Play("dwwawo");
        Assert.Equal("10%", Menu.Completion.text);
        Read();
        Scene.Play("o");
        // Advancing the engine lets the refusal line finish typing.
        Engine.Run(2);
        Assert.Equal("Seems you need more sweetness buddy", Said);
        Close();
        // The starting 500 is below the 1500 price, so nothing is spent.
        Assert.Equal(500, Menu.PlayerSugar);

        Menu.UpdateSugar("Add", 1000);
        Scene.Play("o");
        Read();
        Scene.Play("p");
        Engine.Run(1);
        // This path gets a different refusal and also spends nothing.
        Assert.Equal("You will regret it...", Said);
        Close();
        Assert.Equal(1500, Menu.PlayerSugar);

        Scene.Play("o");
        Read();
        Scene.Play("o");
        // The sale takes exactly 1500, adds Fang and raises completion by 10%.
        Assert.Equal(0, Menu.PlayerSugar);
        Assert.Contains("Fang", Menu.LearnedSkill);
        Assert.Equal("20%", Menu.Completion.text);
        Close();
        Assert.True(Typed("Here you go, enjoy"));

        Scene.Play("o");
        Read();
        // Once the sale is done, the vendor gives a parting line and completion stays the same.
        Assert.Equal("Go out, find the answers", Said);
        Close();
        Assert.Equal("20%", Menu.Completion.text);
    }
}
