/*
 * Plays the key and chest quest. The chest refuses while the key is missing. The key is then
 * picked up, disappears and shows as selected. Opening the chest adds 750 to the 500 sugar from
 * Start, giving 1250, and completion reads 20%.
 */
using UnityEngine;
using Xunit;
using static Game;

public class KeyChestTests
{
    [Fact]
    public void TheChestIsLockedUntilTheKeyFadesIntoHandThenGives750Sugar()
    {
        Start();
        GameObject Key = Level("Key");
        Scene.Play("swo");
        Read();
        Assert.Equal("I need to find something to open it", Said);
        Close();

        Scene.Play("dwwao");
        Assert.Equal(1, Heard("Key"));
        Scene.Play(".");
        Assert.False(Key.activeSelf);
        Assert.Equal("Key", Player.DC.Selected);
        Close();
        Assert.True(Player.HasKey);

        Scene.Play("awwdo.");
        Read();
        Assert.Equal("Great, I have found some sugar (+750)", Said);
        Close();
        Assert.Equal(1250, Menu.PlayerSugar);
        Assert.Equal("1250", Menu.SugarNumber.text);
        Assert.Equal("Untagged", Level("OpenChest").tag);
        Assert.Equal("20%", Menu.Completion.text);
    }
}
