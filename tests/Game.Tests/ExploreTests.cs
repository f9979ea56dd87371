using UnityEngine;
using Xunit;
using static Game;

public class ExploreTests
{
    [Fact]
    public void StartingHidesTheTitleTypesTheIntroAndItsEndHandsOverControl()
    {
        Scene.Build();
        Engine.Run(10);
        Scene.Play("so");
        Assert.False(World.TITLE.activeSelf);
        Assert.Equal("?", Player.DC.Selected);
        Assert.Equal(PLAYER_Controller.PlayerMode.DIALOGUE, Player.mode);
        Assert.Equal(0f, World.Level1.GetComponent<MeshRenderer>().materials[0].color.r);
        Read();
        Assert.True(World.IntroMessageCover.activeSelf);
        Scene.Play("o");
        Assert.False(World.IntroMessageCover.activeSelf);
        Assert.Equal(1f, World.Level1.GetComponent<MeshRenderer>().materials[0].color.r);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);
        Scene.Play("w");
        Assert.Equal(new Vector3(5, 0, 5), Player.transform.position);
    }
}
