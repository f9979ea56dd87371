/*
 * Runs an in-game audio options menu that is moved with W/A/S/D, confirmed with O and closed with
 * P. Buttons are transforms whose names hold a column digit followed by a row digit. FindAndMove
 * looks up the transform named for the current column and row and wraps around the edges.
 * Confirming on rows 1 to 4 steps one of four on-screen volume counters, keeps it between 0 and
 * 100, and sends it to an AudioMixer in decibels through SetLevel. Column 1 lowers a counter and
 * column 2 raises it, and holding O repeats the step faster and faster.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Audio;
using TMPro;

public class OptionsController : MonoBehaviour
{
    /// <summary>
    /// When false, no keys are read, but the pointer still blinks and spins.
    /// </summary>
    public bool MASTER = true;

    public GameObject MENU;
    /// <summary>
    /// Counts the frames O has been held; the key-up branch sets it back to zero.
    /// </summary>
    int PressTime;
    /// <summary>
    /// Amount each volume step adds or subtracts: 1 at first, then 8 and 16 as the hold goes on.
    /// </summary>
    int ChangeValue = 1;

    public AudioMixer GeneralAudioMixer, MusicAudioMixer, AmbientAudioMixer, EffectsAudioMixer;

    //Audio Menu Stuff
    public Transform Point;
    public MeshRenderer PointMshRnd;
    public Color PointColor;
    /// <summary>
    /// Each name must start with two digits, column then row, because Awake and FindAndMove parse
    /// and build names that way.
    /// </summary>
    public Transform[] Position;
    int Column;
    int Row;
    public bool PositionFound;
    string NextPosition;
    /// <summary>
    /// Records which axis the last move used, so FindAndMove knows whether to wrap the column or
    /// the row.
    /// </summary>
    enum MenuMode
    {
        HORIZONTAL,
        VERTICAL
    }
    MenuMode mode;
    /// <summary>
    /// The transform the pointer is on; ChangeAudio switches on its name.
    /// </summary>
    Transform Button;

    public TextMeshPro GeneralNumber, MusicNumber, AmbientNumber, EffectsNumber;
    /// <summary>
    /// Holds the pressed column (1 or 2), or 0 when a counter hit its limit, for CheckMinMax.
    /// </summary>
    int FeedbackSound;

    private static OptionsController _instance;
    public static OptionsController Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // The first instance becomes the singleton and later duplicates destroy their own
        // GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
        // Keeps a copy of the material colour so Update can change only its alpha.
        PointColor = PointMshRnd.materials[0].color;    //starting alpha level
        Point.position = Position[0].position;  //starting location
        // A first entry named "11" gives Column 1 and Row 1.
        Column = int.Parse(Position[0].name.Substring(0, 1));
        Row = int.Parse(Position[0].name.Substring(1, 1));
        Button = Position[0];
    }

    private void Update()
    {
        if (MASTER)
        {
            if (Input.GetKeyDown(KeyCode.O))//confirm
            {
                // Rows 1 to 4 are volume rows, and ChangeAudio acts on the name of the current
                // Button.
                if (Row <= 4)
                {
                    ChangeAudio();
                }
                else if (Row == 5)
                {
                    switch (Column)
                    {
                        // The left button on row 5 only plays the refusal sound.
                        case 1:
                            WORLD_Controller.Instance.Audio("No");
                            break;
                        // The right button on row 5 shows MENU again and hides this options
                        // object.
                        case 2:
                            WORLD_Controller.Instance.Audio("SkillChange");
                            MENU.SetActive(true);
                            gameObject.SetActive(false);
                            break;
                    }
                }
            }
            else if (Input.GetKey(KeyCode.O))//confirm
            {
                // This branch runs from the second frame of a hold, since the first frame takes
                // the GetKeyDown branch above.
                if(Row<=4)
                {
                    // PressTime goes up once per frame, so the limits count frames: at 60 fps,
                    // repeating starts after about a second.
                    PressTime++;
                    // The step sizes are set before the call below, so from frame 128 each repeat
                    // moves by 8 and from frame 256 by 16.
                    if(PressTime >=128)
                    {
                        ChangeValue = 8;
                    }
                    if (PressTime >= 256)
                    {
                        ChangeValue = 16;
                    }
                    if (PressTime >= 64)
                    {
                        ChangeAudio();
                    }
                }
            }
            else if (Input.GetKeyUp(KeyCode.O))//confirm
            {
                // Releasing O ends the hold, so the next press starts again at step 1 after a
                // 64-frame delay.
                PressTime = 0;
                ChangeValue = 1;
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                // P closes the menu and gives control back to the player in the STILL mode.
                PLAYER_Controller.Instance.ToggleObject();
                WORLD_Controller.Instance.Audio("MenuClose");
                gameObject.SetActive(false);
                PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.STILL;
            }
            //Up or W
            else if (Input.GetKeyDown(KeyCode.W))
            {
                mode = MenuMode.VERTICAL;
                // Row may go out of range here; FindAndMove wraps it.
                Row--;
                FindAndMove();
            }
            //Left or A
            else if (Input.GetKeyDown(KeyCode.A))
            {
                mode = MenuMode.HORIZONTAL;
                Column--;
                FindAndMove();
            }
            //Down or S
            else if (Input.GetKeyDown(KeyCode.S))
            {
                mode = MenuMode.VERTICAL;
                Row++;
                FindAndMove();
            }
            //Right or D
            else if (Input.GetKeyDown(KeyCode.D))
            {
                mode = MenuMode.HORIZONTAL;
                Column++;
                FindAndMove();
            }
        }

        //Color stuff
        PointColor.a = Mathf.PingPong(Time.time * 2, 1);
        // Writes the blinking alpha back every frame; PingPong on twice the time goes 0 to 1 and
        // back to 0 once per second.
        PointMshRnd.materials[0].color = PointColor;
        // Turns the pointer one degree per frame around its own z axis.
        Point.Rotate(0, 0, 1, Space.Self);
    }

    void FindAndMove()
    {
        // Column 2 and Row 3 make the name "23", which is matched against every entry in Position.
        NextPosition = Column.ToString() + Row.ToString();
        for (int a = 0; a < Position.Length; a++)
        {
            if (Position[a].name == NextPosition)
            {
                Point.position = Position[a].position;
                PositionFound = true;
                WORLD_Controller.Instance.Audio("PointMove");
                Button = Position[a];
                break;
            }
            else
            {
                // Set on each miss, but the loop stops at a match, so a found name leaves it true.
                PositionFound = false;
            }
        }
        if (!PositionFound)
        {
            switch (mode)
            {
                case MenuMode.HORIZONTAL:
                    // Horizontal wrap: moving right past column 2 goes to column 1, and left past
                    // column 1 goes to column 2.
                    if (Column == 3)
                    {
                        Column = 1;
                        FindAndMove();
                    }
                    if (Column == 0)
                    {
                        Column = 2;
                        FindAndMove();
                    }
                    break;
                case MenuMode.VERTICAL:
                    // Vertical wrap: moving down past row 5 goes to row 1, and up past row 1 goes
                    // to row 5, followed by a new search.
                    if (Row == 6)
                    {
                        Row = 1;
                        FindAndMove();
                    }
                    if (Row == 0)
                    {
                        Row = 5;
                        FindAndMove();
                    }
                    break;
            }
        }
    }

    public void SetLevel(string Name, float Value)
    {
        // Clamping to 0.0001 gives Log10 a value of -4, so the mixer gets -80 dB instead of
        // negative infinity.
        if (Value <= 0.0001f)
        {
            Value = 0.0001f;
        }
        switch (Name)
        {
            // Any unknown name is treated as General.
            default:
            case "General":
                // Turns a linear 0 to 1 level into decibels: 1 gives 0 dB and 0.5 gives about -6
                // dB.
                GeneralAudioMixer.SetFloat("GeneralVol", Mathf.Log10(Value) * 20);
                break;
            case "Music":
                MusicAudioMixer.SetFloat("MusicVol", Mathf.Log10(Value) * 20);
                break;
            case "Ambient":
                AmbientAudioMixer.SetFloat("AmbientVol", Mathf.Log10(Value) * 20);
                break;
            case "Effects":
                EffectsAudioMixer.SetFloat("EffectsVol", Mathf.Log10(Value) * 20);
                break;
        }
    }

    public void ChangeAudio()
    {
        // Starts from the column so CheckMinMax plays "Lose" for column 1 and "Gain" for column 2,
        // unless a limit sets it to 0.
        FeedbackSound = Column;
        switch (Button.name)
        {
            // If General is at 3 and the step is 8, it becomes -5, is set to 0, plays "No", and
            // the mixer gets -80 dB.
            case "11":
                GeneralNumber.text = (int.Parse(GeneralNumber.text)-ChangeValue).ToString();
                if (int.Parse(GeneralNumber.text) <= 0)
                {
                    GeneralNumber.text = 0.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("General", float.Parse(GeneralNumber.text) / 100f);
                break;
            case "12":
                MusicNumber.text = (int.Parse(MusicNumber.text) - ChangeValue).ToString();
                if (int.Parse(MusicNumber.text) <= 0)
                {
                    MusicNumber.text = 0.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Music", float.Parse(MusicNumber.text) / 100f);
                break;
            case "13":
                AmbientNumber.text = (int.Parse(AmbientNumber.text) - ChangeValue).ToString();
                if (int.Parse(AmbientNumber.text) <= 0)
                {
                    AmbientNumber.text = 0.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Ambient", float.Parse(AmbientNumber.text) / 100f);
                break;
            case "14":
                EffectsNumber.text = (int.Parse(EffectsNumber.text) - ChangeValue).ToString();
                if (int.Parse(EffectsNumber.text) <= 0)
                {
                    EffectsNumber.text = 0.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Effects", float.Parse(EffectsNumber.text) / 100f);
                break;

            case "21":
                // Raising works the same way; reaching exactly 100 also counts as the limit and
                // plays "No".
                GeneralNumber.text = (int.Parse(GeneralNumber.text) + ChangeValue).ToString();
                if (int.Parse(GeneralNumber.text) >= 100)
                {
                    GeneralNumber.text = 100.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("General", float.Parse(GeneralNumber.text) / 100f);
                break;
            case "22":
                MusicNumber.text = (int.Parse(MusicNumber.text) + ChangeValue).ToString();
                if (int.Parse(MusicNumber.text) >= 100)
                {
                    MusicNumber.text = 100.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Music", float.Parse(MusicNumber.text) / 100f);
                break;
            case "23":
                AmbientNumber.text = (int.Parse(AmbientNumber.text) + ChangeValue).ToString();
                if (int.Parse(AmbientNumber.text) >= 100)
                {
                    AmbientNumber.text = 100.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Ambient", float.Parse(AmbientNumber.text) / 100f);
                break;
            case "24":
                EffectsNumber.text = (int.Parse(EffectsNumber.text) + ChangeValue).ToString();
                if (int.Parse(EffectsNumber.text) >= 100)
                {
                    EffectsNumber.text = 100.ToString();
                    FeedbackSound = 0;
                }
                SetLevel("Effects", float.Parse(EffectsNumber.text) / 100f);
                break;
        }
        CheckMinMax(FeedbackSound);
    }

    public void CheckMinMax(int Sound)
    {
        // Plays the sound chosen by ChangeAudio; any value other than 0, 1 or 2 only prints an
        // error.
        switch (Sound)
        {
            case 0:
                WORLD_Controller.Instance.Audio("No");
                break;
            case 1:
                WORLD_Controller.Instance.Audio("Lose");
                break;
            case 2:
                WORLD_Controller.Instance.Audio("Gain");
                break;
            default:
                print("NumberStepError: " + Sound);
                break;
        }
    }

    public void NoAudio()
    {
        // Mutes General without changing GeneralNumber, so the next General step starts from the
        // number on screen.
        SetLevel("General", .0001f);
    }
    public void HalfAmbient()
    {
        // Uses a quarter of the displayed ambient level: 40 gives 0.1, which is -20 dB.
        SetLevel("Ambient", float.Parse(AmbientNumber.text) / 100f /4);
    }
    public void RegularAmbient()
    {
        // Puts Ambient back to the level shown on screen.
        SetLevel("Ambient", float.Parse(AmbientNumber.text) / 100f);
    }
}
