using System.Linq;
using UnityEngine;
using Xunit;

// The engine's stand-in is static, as Unity's scene is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Helpers that play the start's scene as a player would.</summary>
static class Game
{
    public static PLAYER_Controller Player
    {
        get { return PLAYER_Controller.Instance; }
    }

    public static WORLD_Controller World
    {
        get { return WORLD_Controller.Instance; }
    }

    public static MENU_Controller Menu
    {
        get { return MENU_Controller.Instance; }
    }

    public static GameObject DialogueBox
    {
        get { return Player.DC.transform.parent.gameObject; }
    }

    public static string Said
    {
        get { return Player.DC.TextDisplay.text; }
    }

    /// <summary>Builds the scene and starts from the title, through the intro's lines.</summary>
    public static void Start()
    {
        Scene.Build();
        Engine.Run(10);
        Scene.Play("so");
        Close();
        Engine.Records.Clear();
    }

    /// <summary>Presses O until the last line has been typed in full.</summary>
    public static void Read()
    {
        DialogueController Dialogue = Player.DC;
        for (int i = 0; i < 40 && !(Dialogue.Index == Dialogue.Sentences.Count - 1 && Said == Dialogue.Sentences[Dialogue.Index]); i++)
        {
            Scene.Play("o");
        }
        Assert.Equal(Dialogue.Sentences.Last(), Said);
    }

    /// <summary>Presses O until the dialogue box closes.</summary>
    public static void Close()
    {
        for (int i = 0; i < 40 && DialogueBox.activeSelf; i++)
        {
            Scene.Play("o");
        }
        Assert.False(DialogueBox.activeSelf);
    }

    public static int Heard(string Sound)
    {
        return Engine.Records.Count(Record => Record.Kind == "sound" && Record.Name == Sound);
    }

    /// <summary>Every line typed since the records were last cleared.</summary>
    public static bool Typed(string Line)
    {
        return Engine.Records.Any(Record => Record.Kind == "text" && Record.Name == "DialogueText" && Record.Value == Line);
    }

    public static GameObject Level(string Name)
    {
        return World.Level1.transform.Find(Name).gameObject;
    }
}
