/*
 * Drives the keypad device and the electric box with key strings played on the built scene, then
 * checks which objects are shown, the player's mode, the digits, the texts and the sounds
 * recorded. Each test calls Start first, which rebuilds the scene and clears the records. Counts
 * from Heard therefore cover only the steps after the intro in that test.
 */
using UnityEngine;
using Xunit;
using static Game;

public class DeviceTests
{
    [Fact]
    public void TheKeypadRefusesAWrongCodeLeavesAndOpensTheDoorOnTheRightOne()
    {
        Start();
        // Walks up to the keypad and presses O. Close presses O only while a dialogue box is open,
        // and leaves the device's own view (DDC) active in place of its world object.
        Scene.Play("swawdwo");
        Close();
        Assert.True(Player.DDC.gameObject.activeSelf);
        Assert.False(World.DigitalDevice.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.DEVICE, Player.mode);

        // A wrong code is refused with one "No" and the keypad stays open. "so" then leaves it,
        // bringing back the world object and STILL mode.
        Scene.Play("dddo");
        Assert.Equal(1, Heard("No"));
        Assert.True(Player.DDC.gameObject.activeSelf);
        Scene.Play("so");
        Assert.False(Player.DDC.gameObject.activeSelf);
        Assert.True(World.DigitalDevice.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);

        // 0 goes down to 9, then 8: 008 + 105 = 113, whose digital root is 5.
        Scene.Play("o");
        Close();
        // With the right code the door object is hidden and the device reads UNLOCKED. After Close
        // the world device returns, and opening it again only gives a short line.
        Scene.Play("aoowdo");
        Assert.Equal("8", Player.DDC.Digit[3].text);
        Assert.Equal(1, Heard("Whistle"));
        Assert.False(World.LockedDoor.activeSelf);
        Assert.Equal("UNLOCKED", Player.DDC.Text.text);
        Assert.Equal("Gotcha!", Said);
        Close();
        Assert.True(World.DigitalDevice.activeSelf);
        Scene.Play("o");
        Assert.Equal("Easy", Said);
    }
}

public class ElectricBoxTests
{
    [Fact]
    public void ABlockedPieceGoesBackLeavingResetsAndClearingTheContactBringsTheLadder()
    {
        Start();
        // Opens the electric box. Box.Dust[0] is the piece whose world position is tracked below,
        // and Origin is where it starts.
        Scene.Play("swawwdo");
        Close();
        ElectricBox_Controller Box = Player.EBC;
        Transform Piece = Box.Dust[0].transform;
        Vector3 Origin = Piece.position;
        Assert.True(Box.gameObject.activeSelf);
        Assert.False(World.ElectricBox.activeSelf);

        // After "oaw" the piece must still be at Origin. One "s" then moves it exactly one unit
        // down in world y.
        Scene.Play("oaw");
        Assert.Equal(Origin, Piece.position);
        Scene.Play("s");
        Assert.Equal(Origin + new Vector3(0, -1, 0), Piece.position);
        // P leaves the box and puts the piece back at Origin, so an unfinished attempt does not
        // carry over to the next opening.
        Scene.Play("p");
        Assert.Equal(Origin, Piece.position);
        Assert.False(Box.gameObject.activeSelf);
        Assert.True(World.ElectricBox.activeSelf);
        Assert.Equal(PLAYER_Controller.PlayerMode.STILL, Player.mode);

        Scene.Play("o");
        Close();
        Assert.False(World.Ladder.activeSelf);
        // Clearing the contact closes the box without P and shows the ladder. The box's world
        // object ends Untagged and completion reads 10%.
        Scene.Play("oso");
        Assert.False(Box.gameObject.activeSelf);
        Assert.True(World.Ladder.activeSelf);
        Read();
        Assert.Equal("I think that should work", Said);
        Close();
        Assert.True(World.ElectricBox.activeSelf);
        Assert.Equal("Untagged", World.ElectricBox.tag);
        Assert.Equal("10%", Menu.Completion.text);
    }
}

public class KeypadRuleTests
{
    [Fact]
    public void DigitsWrapAtNineAndARootOverNineIsSummedAgain()
    {
        Start();
        Scene.Play("swawdwo");
        Close();
        // 9 goes up to 0; 980 + 105 = 1085, 1 + 8 + 5 = 14, 1 + 4 = 5.
        Scene.Play("sowo");
        Assert.Equal("0", Player.DDC.Digit[1].text);
        // Digits 1 and 2 end as 9 and 8, the 980 of the comment above, and the door opens because
        // 14 is summed again to 5.
        Scene.Play("sodoowddo");
        Assert.Equal("9", Player.DDC.Digit[1].text);
        Assert.Equal("8", Player.DDC.Digit[2].text);
        Assert.False(World.LockedDoor.activeSelf);
    }
}
