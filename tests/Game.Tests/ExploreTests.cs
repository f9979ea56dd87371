/*
 * Checks the game's start in two ways: through Program.Main with scripted console input and
 * captured output, and through direct Scene and Engine calls. It then checks walking in the level.
 * The walking test asserts exact positions after each step and counts collision sounds, so a
 * blocked step must leave the position unchanged.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class ExploreTests
{
    [Fact]
    public void TheProgramPlaysTheTitleAndStartsTheIntroFromItsInput()
    {
        TextReader In = Console.In;
        TextWriter Out = Console.Out;
        StringWriter Printed = new StringWriter();
        // Console input and output are swapped for the run and restored in finally, so later tests
        // keep the real console even if Main throws.
        try
        {
            Console.SetIn(new StringReader("..........x so"));
            Console.SetOut(Printed);
            Program.Main(Array.Empty<string>());
        }
        finally
        {
            Console.SetIn(In);
            Console.SetOut(Out);
        }
        // StringWriter ends each written line with Environment.NewLine, so splitting on it yields
        // the printed lines one by one.
        string[] Lines = Printed.ToString().Split(Environment.NewLine);
        Assert.Equal(12, Array.FindAll(Lines, Line => Line.StartsWith("> ")).Length);
        Assert.Contains("show StartLayout", Lines);
        Assert.Contains("hide TITLE", Lines);
        Assert.Contains("text DialogueText: ...", Lines);
        Assert.Contains("sound CharacterSound x3", Lines);
    }

    [Fact]
    public void StartingHidesTheTitleTypesTheIntroAndItsEndHandsOverControl()
    {
        // Performs Start's steps one at a time so the intro's states can be seen. Level1's
        // material red is 0 while the intro runs and goes back to 1 once the cover is closed.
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

    [Fact]
    public void WalkingStepsTurnsWithTheLightsAndNpcsAndBouncesOffWhatItHits()
    {
        Start();
        Scene.Play("w");
        Assert.Equal(new Vector3(5, 0, 5), Player.transform.position);
        // A second step is blocked: the NPC hit sound plays and the position stays (5,0,5).
        Scene.Play("w");
        Assert.Equal(1, Heard("NPCHit"));
        Assert.Equal(new Vector3(5, 0, 5), Player.transform.position);

        // A turns left. The first step raised z, so forward was +z, and it becomes -x; the light
        // and the NPC turn with the player.
        Scene.Play("a");
        Vector3 West = new Vector3(-1, 0, 0);
        Assert.Equal(West, Player.transform.TransformDirection(Vector3.forward));
        Assert.Equal(West, World.Light[0].TransformDirection(Vector3.forward));
        Assert.Equal(West, World.NPC[1].TransformDirection(Vector3.forward));

        // From x 5, two steps reach 3. The third hits scenery, so there is one ScenarioHit and no
        // move.
        Scene.Play("www");
        Assert.Equal(new Vector3(3, 0, 5), Player.transform.position);
        Assert.Equal(1, Heard("ScenarioHit"));

        // A, W and D step one cell to -z, reaching (3,0,4), and face -x again. The wall there
        // takes two hits and breaks on the third with a Whistle without moving the player; the
        // next step then reaches x 2.
        Scene.Play("awd");
        Scene.Play("ww");
        Assert.Equal(2, Heard("BreakableWall"));
        Assert.True(Level("BreakableWall").activeSelf);
        Scene.Play("w");
        Assert.Equal(1, Heard("Whistle"));
        Assert.False(Level("BreakableWall").activeSelf);
        Assert.Equal(new Vector3(3, 0, 4), Player.transform.position);
        Scene.Play("w");
        Assert.Equal(new Vector3(2, 0, 4), Player.transform.position);
    }
}
