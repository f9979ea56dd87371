/*
 * Runs the title screen through its charge meter and menu rows. Left alone, the meter shows ten
 * stars after 9 while the mode is still CONTROLS, then switches to START shortly after. Each
 * played input adds a Gain sound and speeds the fill. The rows then open controls and credits, and
 * a later input returns to START with the player in TITLE mode.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TitleTests
{
    static TitleController Title
    {
        get { return World.TITLE.GetComponent<TitleController>(); }
    }

    [Fact]
    public void TheMeterFillsFasterWithKeysThenTheMenuRowsWork()
    {
        Scene.Build();
        Engine.Run(9);
        Assert.Equal("**********", Title.Charge.text);
        Assert.Equal(TitleController.TitleMode.CONTROLS, Title.mode);
        Engine.Run(0.2f);
        Assert.Equal(TitleController.TitleMode.START, Title.mode);
        Assert.True(Title.StartLayout.activeSelf);

        Scene.Build();
        Scene.Play("wwwww");
        Assert.Equal(5, Heard("Gain"));
        // Five inputs already give eight of the ten stars.
        Assert.Equal("********", Title.Charge.text);

        Engine.Run(3);
        Scene.Play("o");
        Assert.Equal(1, Heard("KLOP"));
        Scene.Play("sso");
        Assert.Equal(TitleController.TitleMode.CONTROLS, Title.mode);
        Assert.False(Title.StartLayout.activeSelf);
        Assert.True(Title.ControlsDisplay.activeSelf);

        Engine.Run(10);
        Scene.Play("wo");
        Assert.Equal(TitleController.TitleMode.CREDITS, Title.mode);
        Assert.True(Title.CreditsText.activeSelf);
        Scene.Play("o");
        Assert.Equal(TitleController.TitleMode.CREDITS, Title.mode);
        Scene.Play("p");
        Assert.Equal(TitleController.TitleMode.START, Title.mode);
        Assert.False(Title.CreditsText.activeSelf);
        // Returning from credits leaves the selection on row 3.
        Assert.Equal(3, Title.Row);
        Assert.Equal(PLAYER_Controller.PlayerMode.TITLE, Player.mode);
    }
}
