/*
 * Builds the game's whole scene in code and replays key strings into it. Build creates the objects
 * one screen after another: the always-active WORLD object with its three controllers, the player,
 * the title, the level read from Map, then the menu, options, dialogue box, keypad, dust puzzle,
 * fight board and end screen. Each screen's public fields are wired to the objects made for it,
 * and most screens are hidden before Engine.Load runs. The helpers Make, Solid, Text, Sound and
 * Pointer each create a named, tagged child at a local position and add one component. Play turns
 * each accepted character into a key press plus one frame, or a frame alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The scene that Unity would load from its scene file, built in code: the objects with their
/// names, tags, colliders and Inspector values. The level is one room on a 1-unit grid (Map); the
/// screens, the puzzle and the fight board stand away from it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The level seen from above, north (+z) at the top, a character a cell: # wall, B breakable
    /// wall, F Forman, V Victoria, 1 Vendor1, R radio, C calendar, S sticker, A air vent, K key, H
    /// chest, D digital device, O the locked door it opens, X electric box, L ladder (hidden until
    /// the box works), E a thug, @ the player, facing north.
    /// </summary>
    public static readonly string[] Map =
    {
        "###########",
        "####L######",
        "###F.V.1.R#",
        "###.......#",
        "#.B..@...E#",
        "###.......#",
        "###K.H.X.A#",
        "####S#DOC##",
        "###########",
    };

    /// <summary>The skills' costs as the Inspector holds them, before their first Awake.</summary>
    static readonly Dictionary<string, int> Costs = new Dictionary<string, int>
    {
        { "Empty", 0 }, { "Slash", 10 }, { "Shoot", 20 }, { "Wave", 70 }, { "Back", 5 }, { "Cross", 40 }, { "Fang", 25 }, { "Heal", 15 },
    };

    /// <summary>
    /// Local position zero, shared by every root screen and every child that sits on its parent.
    /// </summary>
    static readonly Vector3 Origin = new Vector3(0, 0, 0);

    /// <summary>Plays keys as the start program reads them: see README.</summary>
    public static void Play(string Keys)
    {
        // Only '.' and the letters w, a, s, d, o and p in either case do anything; every other
        // character is skipped.
        foreach (char Key in Keys)
        {
            if (Key == '.')
            {
                // A '.' runs one frame with no key, so timed clips, effects and counters can move
                // on.
                Engine.Run(1);
            }
            else if ("wasdop".IndexOf(char.ToLower(Key)) >= 0)
            {
                // The KeyCode comes from the upper-case letter, so 'w' and 'W' both press
                // KeyCode.W; only Press's second argument tells them apart.
                Engine.Press(Enum.Parse<KeyCode>(char.ToUpper(Key).ToString()), char.IsUpper(Key) ? 5 : 0);
                // Each accepted key gets a frame of its own, so two keys in one string are never
                // down in the same frame.
                Engine.Run(1);
            }
        }
    }

    public static void Build()
    {
        Engine.Unload();

        // WORLD first, then the PLAYER: the player's Update runs before those of the screens it
        // opens, so the key that closes one of them does not reach it in the same frame.
        GameObject WorldObject = Make("WORLD", null, Origin);
        WORLD_Controller World = WorldObject.AddComponent<WORLD_Controller>();
        FIGHT_Controller Fight = WorldObject.AddComponent<FIGHT_Controller>();
        WorldObject.AddComponent<PreFightController>();
        // GetFields with no flags returns only public fields, so each public AudioSource field of
        // WORLD_Controller gets its own child source, named after the field, with a new clip.
        foreach (FieldInfo Field in typeof(WORLD_Controller).GetFields())
        {
            if (Field.FieldType == typeof(AudioSource))
            {
                Field.SetValue(World, Sound(Field.Name, WorldObject.transform));
            }
        }

        // The player's collider is a 0.5 cube tagged Player; its position is set later from the
        // '@' cell.
        GameObject PlayerObject = Solid("PLAYER", null, Origin, "Player", 0.5f);
        PLAYER_Controller Player = PlayerObject.AddComponent<PLAYER_Controller>();

        GameObject TitleObject = Make("TITLE", null, new Vector3(0, 0, -10));
        TitleController Title = TitleObject.AddComponent<TitleController>();
        Title.ControlsDisplay = Make("ControlsDisplay", TitleObject.transform, Origin);
        Title.Charge = Text("Charge", Title.ControlsDisplay.transform, "");
        Title.StartLayout = Make("StartLayout", TitleObject.transform, Origin);
        Title.Point1 = Pointer("Point1", Title.StartLayout.transform, out Title.PointMshRnd1);
        Title.Point2 = Pointer("Point2", Title.StartLayout.transform, out Title.PointMshRnd2);
        // Each pointer's colour is read from its renderer's first material at build time.
        Title.PointColor1 = Title.PointMshRnd1.materials[0].color;
        Title.PointColor2 = Title.PointMshRnd2.materials[0].color;
        // The position is x -1 for odd i and 1 for even i, and y is -(i - 1) / 2 in integer
        // division: i = 1 gives (-1, 0), i = 4 gives (1, -1), i = 8 gives (1, -3).
        for (int i = 1; i <= 8; i++)
        {
            // Pos1 and Pos2 flank row 0, Pos3 and Pos4 row 1, and so on.
            typeof(TitleController).GetField("Pos" + i).SetValue(Title, Make("Pos" + i, Title.StartLayout.transform, new Vector3(i % 2 == 1 ? -1 : 1, -(i - 1) / 2, 0)).transform);
        }
        // The start layout and the credits are hidden at load; only the title's controls display
        // stays visible.
        Title.StartLayout.SetActive(false);
        Title.CreditsText = Make("CreditsText", TitleObject.transform, Origin);
        Title.CreditsText.SetActive(false);
        World.TITLE = TitleObject;

        World.Level1 = Make("Level1", null, Origin);
        World.Level1.AddComponent<MeshRenderer>();
        Transform Level = World.Level1.transform;
        List<Transform> Npc = new List<Transform>();
        for (int Row = 0; Row < Map.Length; Row++)
        {
            for (int Column = 0; Column < Map[Row].Length; Column++)
            {
                // Columns become x, and rows are flipped into z so the top row is the most
                // northern: '@' at row 4, column 5 gives (5, 0, 4), and F at row 2, column 3 gives
                // (3, 0, 6).
                Vector3 Cell = new Vector3(Column, 0, Map.Length - 1 - Row);
                // Characters not listed here, such as '.', add nothing to the cell.
                switch (Map[Row][Column])
                {
                    case '#':
                        // Walls fill a whole cell; the smaller 0.6 objects leave room around them
                        // within the cell.
                        Solid("Wall", Level, Cell, "Wall", 1);
                        break;
                    case 'B':
                        Solid("BreakableWall", Level, Cell, "Wall", 1).AddComponent<BreakableWallController>();
                        break;
                    case 'F':
                        // NPC follows scan order, row by row and left to right, so it holds
                        // Forman, Victoria, Vendor1.
                        Npc.Add(Character("Forman", Level, Cell));
                        break;
                    case 'V':
                        Npc.Add(Character("Victoria", Level, Cell));
                        break;
                    case '1':
                        Npc.Add(Character("Vendor1", Level, Cell));
                        break;
                    case 'R':
                        Solid("Radio", Level, Cell, "Radio", 0.6f);
                        break;
                    case 'C':
                        Solid("Calendar", Level, Cell, "Calendar", 0.6f);
                        break;
                    case 'S':
                        Solid("Sticker", Level, Cell, "Sticker", 0.6f);
                        break;
                    case 'A':
                        Solid("AirVent", Level, Cell, "AirVent", 0.6f);
                        break;
                    case 'K':
                        Key(Level, Cell);
                        break;
                    case 'H':
                        Chest(Level, Cell);
                        break;
                    case 'D':
                        World.DigitalDevice = Solid("DigitalDevice", Level, Cell, "DigitalDevice", 0.6f);
                        break;
                    case 'O':
                        // The locked door carries the Wall tag, so until something changes it, it
                        // is treated like any other wall.
                        World.LockedDoor = Solid("LockedDoor", Level, Cell, "Wall", 1);
                        break;
                    case 'X':
                        World.ElectricBox = Solid("ElectricBox", Level, Cell, "ElectricBox", 0.6f);
                        break;
                    case 'L':
                        World.Ladder = Solid("Ladder", Level, Cell, "Ladder", 0.6f);
                        // ElectricBox_Controller.Solve shows the ladder through
                        // World.Show("Ladder").
                        World.Ladder.SetActive(false);
                        break;
                    case 'E':
                        // Named as no dialogue line is, so that only its tag speaks.
                        Solid("Thug", Level, Cell, "Enemy", 0.6f);
                        break;
                    case '@':
                        // The player is moved to the '@' cell; with no '@' it stays at the origin,
                        // and with several the last one in scan order wins.
                        PlayerObject.transform.position = Cell;
                        break;
                }
            }
        }
        World.NPC = Npc.ToArray();
        // The two lights and the bulb sit at fixed positions, one unit above the floor, rather
        // than on map cells.
        World.Light = new[]
        {
            Make("Light1", Level, new Vector3(4, 1, 5)).AddComponent<LightController>().transform,
            Make("Light2", Level, new Vector3(8, 1, 3)).AddComponent<LightController>().transform,
        };
        Make("Lightbulb", Level, new Vector3(6, 1, 4)).AddComponent<LightbulbController>();
        World.IntroMessageCover = Make("IntroMessageCover", null, Origin);
        World.IntroMessageCover.AddComponent<MeshRenderer>();

        // MENU is active at load; the player hides it in Start. It comes before the dialogue box, so
        // that the O which ends a stat dialogue does not buy again in the same frame.
        GameObject MenuObject = Make("MENU", null, new Vector3(0, 0, -20));
        MENU_Controller Menu = MenuObject.AddComponent<MENU_Controller>();
        Player.MENU = MenuObject;
        Menu.Point = Pointer("Point", MenuObject.transform, out Menu.PointMshRnd);
        // Slot "1n" sits at (1, -n), so these seven slots form one column going down from (1, -1)
        // to (1, -7).
        Menu.Position = Slots(MenuObject.transform, "11", "12", "13", "14", "15", "16", "17");
        Menu.SugarNumber = Text("SugarNumber", MenuObject.transform, "");
        Menu.CostNumber = Text("CostNumber", MenuObject.transform, "");
        Menu.HealthNumber = Text("HealthNumber", MenuObject.transform, "");
        Menu.StaminaNumber = Text("StaminaNumber", MenuObject.transform, "");
        Menu.StrengthNumber = Text("StrengthNumber", MenuObject.transform, "");
        Menu.SpiritNumber = Text("SpiritNumber", MenuObject.transform, "");
        // The learned skills and the two skill texts start from the same state: Slash in the first
        // slot and Empty in the second.
        Menu.LearnedSkill = new List<string> { "Empty", "Slash" };
        Menu.SkillText = new[] { Text("SkillText1", MenuObject.transform, "Slash"), Text("SkillText2", MenuObject.transform, "Empty") };
        Menu.Playtime = Text("Playtime", MenuObject.transform, "0:0:0");
        Menu.Completion = Text("Completion", MenuObject.transform, "0%");

        Menu.OPTIONS = Make("OPTIONS", null, new Vector3(0, 0, -30));
        OptionsController Options = Menu.OPTIONS.AddComponent<OptionsController>();
        Options.MENU = MenuObject;
        Options.Point = Pointer("Point", Menu.OPTIONS.transform, out Options.PointMshRnd);
        // Slots "11" to "14" and "21" to "24" form two columns of four rows; "15" and "25" add a
        // fifth row under both columns.
        Options.Position = Slots(Menu.OPTIONS.transform, "11", "12", "13", "14", "21", "22", "23", "24", "15", "25");
        Options.GeneralNumber = Text("GeneralNumber", Menu.OPTIONS.transform, "80");
        Options.MusicNumber = Text("MusicNumber", Menu.OPTIONS.transform, "80");
        Options.AmbientNumber = Text("AmbientNumber", Menu.OPTIONS.transform, "80");
        Options.EffectsNumber = Text("EffectsNumber", Menu.OPTIONS.transform, "80");
        // Each audio channel gets its own new mixer.
        Options.GeneralAudioMixer = new AudioMixer();
        Options.MusicAudioMixer = new AudioMixer();
        Options.AmbientAudioMixer = new AudioMixer();
        Options.EffectsAudioMixer = new AudioMixer();
        Menu.OPTIONS.SetActive(false);

        GameObject DialogueBox = Make("DialogueBox", null, new Vector3(0, 0, -40));
        // The controller sits on the child "Dialogue", so hiding DialogueBox below also hides the
        // controller's object.
        Player.DC = Make("Dialogue", DialogueBox.transform, Origin).AddComponent<DialogueController>();
        Player.DC.TextDisplay = Text("DialogueText", Player.DC.transform, "");
        Player.DC.CharacterSound = Sound("CharacterSound", Player.DC.transform);
        Player.DC.Sentences = new List<string>();
        DialogueBox.SetActive(false);

        GameObject Keypad = Make("Keypad", null, new Vector3(0, 0, -50));
        Player.DDC = Keypad.AddComponent<DigitalDevice_Controller>();
        Player.DDC.Point = Pointer("Point", Keypad.transform, out Player.DDC.PointMshRnd);
        // Two rows of four slots: "11" to "41" across row 1, then "12" to "42" across row 2.
        Player.DDC.Position = Slots(Keypad.transform, "11", "21", "31", "41", "12", "22", "32", "42");
        Player.DDC.Digit = new TextMeshPro[4];
        for (int i = 0; i < 4; i++)
        {
            // The four digits start at 0 and the device text reads LOCKED.
            Player.DDC.Digit[i] = Text("Digit" + i, Keypad.transform, "0");
        }
        Player.DDC.Text = Text("DeviceText", Keypad.transform, "LOCKED");
        Keypad.SetActive(false);

        // The box's board: cells x 0 to 3 and y 0 to 2 inside four walls; the cable's contact cell
        // at (3, 1) is covered at first.
        GameObject Puzzle = Make("DustPuzzle", null, new Vector3(100, 0, 0));
        Player.EBC = Puzzle.AddComponent<ElectricBox_Controller>();
        // The first piece starts on the contact cell. Dust and Contact share the Puzzle parent, so
        // the world-position test in Solved compares like with like, for example (103, 1, 0) for
        // both.
        Player.EBC.Dust = new[] { Dust(Puzzle.transform, 3, 1), Dust(Puzzle.transform, 2, 1), Dust(Puzzle.transform, 3, 2) };
        Player.EBC.Contact = Make("Contact", Puzzle.transform, new Vector3(3, 1, 0)).transform;
        Player.EBC.Point = Make("Point", Puzzle.transform, Origin).transform;
        // The side walls span y -1 to 3 at x -1 and 4; the top and bottom walls span x -1.5 to 4.5
        // at y 3 and -1. That leaves open cells at x 0 to 3 and y 0 to 2.
        Solid("BoxWall", Puzzle.transform, new Vector3(-1, 1, 0), "Wall", new Vector3(1, 5, 1));
        Solid("BoxWall", Puzzle.transform, new Vector3(4, 1, 0), "Wall", new Vector3(1, 5, 1));
        Solid("BoxWall", Puzzle.transform, new Vector3(1.5f, -1, 0), "Wall", new Vector3(6, 1, 1));
        Solid("BoxWall", Puzzle.transform, new Vector3(1.5f, 3, 0), "Wall", new Vector3(6, 1, 1));
        Puzzle.SetActive(false);

        // The fight board: 5 x 5 cells of 0.1 in the arena's x-y plane, inside four walls.
        Fight.FIGHT = Make("FIGHT", null, new Vector3(0, -100, 0));
        Transform Arena = Fight.FIGHT.transform;
        // The walls are 0.1 thick with inner faces at ±0.25, so the cells centred on -0.2, -0.1,
        // 0, 0.1 and 0.2 on each axis stay free.
        Solid("ArenaWall", Arena, new Vector3(-0.3f, 0, -0.005f), "Wall", new Vector3(0.1f, 0.5f, 0.1f));
        Solid("ArenaWall", Arena, new Vector3(0.3f, 0, -0.005f), "Wall", new Vector3(0.1f, 0.5f, 0.1f));
        Solid("ArenaWall", Arena, new Vector3(0, -0.3f, -0.005f), "Wall", new Vector3(0.5f, 0.1f, 0.1f));
        Solid("ArenaWall", Arena, new Vector3(0, 0.3f, -0.005f), "Wall", new Vector3(0.5f, 0.1f, 0.1f));
        // The chip gets all eight skills and the enemy only Empty, Slash and Shoot. The lookups by
        // child name below depend on the names Fighter gives.
        Fight.CC = Fighter("CHIP", "Player", Arena, "Empty", "Slash", "Shoot", "Wave", "Back", "Cross", "Fang", "Heal").AddComponent<CHIP_Controller>();
        Fight.CC.MC = Menu;
        Fight.CC.Skills = Fight.CC.transform.Find("Skills");
        // The chip's DefeatParticle field holds the ParticleSystem and the enemy's holds the
        // Transform; FIGHT_Controller reaches both through .gameObject.
        Fight.CC.DefeatParticle = Fight.CC.transform.Find("DefeatParticle").GetComponent<ParticleSystem>();
        Fight.EC = Fighter("ENEMY", "Enemy", Arena, "Empty", "Slash", "Shoot").AddComponent<ENEMY_Controller>();
        Fight.EC.CC = Fight.CC;
        Fight.EC.CHIP = Fight.CC.gameObject;
        Fight.EC.Skills = Fight.EC.transform.Find("Skills");
        Fight.EC.DefeatParticle = Fight.EC.transform.Find("DefeatParticle");
        Fight.FIGHT.SetActive(false);

        World.END = Make("END", null, new Vector3(0, 0, -60));
        EndController End = World.END.AddComponent<EndController>();
        End.Playtime = Text("EndPlaytime", World.END.transform, "");
        End.Completion = Text("EndCompletion", World.END.transform, "");
        World.END.SetActive(false);

        // Engine.Load runs only after every field is wired. The records made while loading are
        // then cleared, so the first key's printout shows only what that key caused.
        Engine.Load();
        Engine.Records.Clear();
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the position local; with a null parent the
    /// local and world positions are the same.
    /// </summary>
    static GameObject Make(string Name, Transform Parent, Vector3 Position, string Tag = "Untagged")
    {
        GameObject Object = new GameObject(Name);
        Object.tag = Tag;
        Object.transform.SetParent(Parent, false);
        Object.transform.localPosition = Position;
        return Object;
    }

    static GameObject Solid(string Name, Transform Parent, Vector3 Position, string Tag, Vector3 Size)
    {
        GameObject Object = Make(Name, Parent, Position, Tag);
        // The collider's size is in the object's local units, so one Size value fills one map
        // cell, or one tenth of a cell on the fight board.
        Object.AddComponent<BoxCollider>().size = Size;
        return Object;
    }

    static GameObject Solid(string Name, Transform Parent, Vector3 Position, string Tag, float Size)
    {
        return Solid(Name, Parent, Position, Tag, new Vector3(Size, Size, Size));
    }

    static TextMeshPro Text(string Name, Transform Parent, string Value)
    {
        TextMeshPro Text = Make(Name, Parent, Origin).AddComponent<TextMeshPro>();
        Text.text = Value;
        return Text;
    }

    static AudioSource Sound(string Name, Transform Parent)
    {
        AudioSource Sound = Make(Name, Parent, Origin).AddComponent<AudioSource>();
        // Every source gets a fresh clip of its own.
        Sound.clip = new AudioClip();
        return Sound;
    }

    static Transform Pointer(string Name, Transform Parent, out MeshRenderer Renderer)
    {
        GameObject Point = Make(Name, Parent, Origin);
        // The pointer's renderer goes back through the out parameter, so callers can store both
        // the transform and its renderer.
        Renderer = Point.AddComponent<MeshRenderer>();
        return Point.transform;
    }

    /// <summary>Slots named column then row, laid out the same way.</summary>
    static Transform[] Slots(Transform Parent, params string[] Names)
    {
        // The first digit gives x and the second gives a negative y: "23" becomes (2, -3, 0). Each
        // name must be two digit characters.
        return Array.ConvertAll(Names, Name => Make(Name, Parent, new Vector3(Name[0] - '0', '0' - Name[1], 0)).transform);
    }

    static Transform Character(string Name, Transform Level, Vector3 Cell)
    {
        // Every character is a 0.6 cube tagged NPC with its own NPCController.
        GameObject Npc = Solid(Name, Level, Cell, "NPC", 0.6f);
        Npc.AddComponent<NPCController>();
        return Npc.transform;
    }

    static void Key(Transform Level, Vector3 Cell)
    {
        // The Key object itself has no collider. Its child KeyCollider, 0.6 wide and 1 tall and
        // also tagged Key, is the one KeyController holds.
        GameObject Key = Make("Key", Level, Cell, "Key");
        Key.AddComponent<MeshRenderer>();
        Key.AddComponent<KeyController>().KeyCollider = Solid("KeyCollider", Key.transform, Origin, "Key", new Vector3(0.6f, 1, 0.6f));
    }

    static void Chest(Transform Level, Vector3 Cell)
    {
        GameObject Chest = Solid("Chest", Level, Cell, "Chest", 0.6f);
        Chest.AddComponent<ChestController>();
        Make("ChestLid", Chest.transform, new Vector3(0, 0.3f, 0));
        // The animator's IsOpen bool drives the opening, and the event at time 1 calls
        // DeactivateChest.
        Animator Open = Chest.AddComponent<Animator>();
        Open.Bool = "IsOpen";
        Open.Events.Add((1f, "DeactivateChest"));
    }

    static DustController Dust(Transform Puzzle, float x, float y)
    {
        // At 0.9 a piece leaves a 0.1 gap to pieces and walls in neighbouring cells, so only a
        // move into an occupied cell makes two colliders overlap.
        return Solid("Dust", Puzzle, new Vector3(x, y, 0), "Untagged", 0.9f).AddComponent<DustController>();
    }

    /// <summary>
    /// A fighter with its model as child 0, its skills and its defeat effect.
    /// </summary>
    static GameObject Fighter(string Name, string Tag, Transform Arena, params string[] SkillNames)
    {
        // The fighter is a 0.06 cube, smaller than the board's 0.1 cells, with children in this
        // order: Model, Skills, DefeatParticle. Defeat hides child 0, so Model must stay first.
        GameObject Fighter = Solid(Name, Arena, Origin, Tag, 0.06f);
        Make("Model", Fighter.transform, Origin);
        Transform Skills = Make("Skills", Fighter.transform, Origin).transform;
        foreach (string Skill in SkillNames)
        {
            AddSkill(Skills, Skill);
        }
        // The defeat effect stays hidden until FIGHT_Controller.Defeat shows it.
        GameObject Particle = Make("DefeatParticle", Fighter.transform, Origin);
        Particle.AddComponent<ParticleSystem>();
        Particle.AddComponent<ChipParticleEndController>();
        Particle.SetActive(false);
        return Fighter;
    }

    /// <summary>
    /// A skill, tagged with its name, whose clip pays its cost at the start and ends it after half a
    /// second. Its colliders cover where it strikes, in cells ahead of the fighter (forward is z).
    /// </summary>
    static void AddSkill(Transform Skills, string Name)
    {
        // The skill is tagged with its own name. A name missing from Costs makes the dictionary
        // lookup throw.
        GameObject Skill = Make(Name, Skills, Origin, Name);
        Skill.AddComponent<SkillHelperController>().Cost = Costs[Name];
        Animator Clip = Skill.AddComponent<Animator>();
        Clip.Events.Add((0f, "SkillCost"));
        // Every clip pays its cost at time 0 and ends at 0.5; only Heal ends through HealEnd.
        Clip.Events.Add((0.5f, Name == "Heal" ? "HealEnd" : "SkillEnd"));
        // Empty and Heal get no collider and stay on the fighter's own cell.
        switch (Name)
        {
            case "Slash":
                Strike(Skill, 1, 1);
                break;
            case "Shoot":
                Strike(Skill, 1, 4);
                break;
            case "Wave":
                Strike(Skill, 1, 3);
                break;
            case "Back":
                Strike(Skill, -1, -1);
                break;
            case "Cross":
                // Cross puts one arm in each of the four cells next to the fighter, each with its
                // own helper.
                Solid("Arm", Skill.transform, new Vector3(0, 0, 0.1f), "Cross", 0.06f).AddComponent<CrossHelperController>();
                Solid("Arm", Skill.transform, new Vector3(0, 0, -0.1f), "Cross", 0.06f).AddComponent<CrossHelperController>();
                Solid("Arm", Skill.transform, new Vector3(0.1f, 0, 0), "Cross", 0.06f).AddComponent<CrossHelperController>();
                Solid("Arm", Skill.transform, new Vector3(-0.1f, 0, 0), "Cross", 0.06f).AddComponent<CrossHelperController>();
                break;
            case "Fang":
                Solid("Bite", Skill.transform, new Vector3(0, 0, 0.1f), "Fang", 0.06f).AddComponent<FangHelperController>();
                break;
        }
        // Every skill starts hidden.
        Skill.SetActive(false);
    }

    /// <summary>Moves the skill to the middle of the cells it strikes and covers them.</summary>
    static void Strike(GameObject Skill, int From, int To)
    {
        // Wave, striking cells 1 to 3, is centred at (1 + 3) x 0.05 = 0.2 with length 3 x 0.1 -
        // 0.04 = 0.26. It spans 0.07 to 0.33 and so covers the cells at 0.1, 0.2 and 0.3 with 0.02
        // to spare at each end.
        Skill.transform.localPosition = new Vector3(0, 0, (From + To) * 0.05f);
        Skill.AddComponent<BoxCollider>().size = new Vector3(0.06f, 0.06f, (To - From + 1) * 0.1f - 0.04f);
    }
}
