/*
 * Drives an in-game menu where a blinking, spinning pointer steps between buttons whose names are
 * two digits, column then row, and the confirm key acts on the row the pointer is on. Rows one to
 * four start a stat raise through the player controller when sugar covers the cost, and
 * StatConfirm then spends it. Rows five and six cycle two learned-skill slots, and row seven swaps
 * this menu for the options object. The instance holds the player's stats, sugar and upgrade cost,
 * and UpdateData copies them to the TextMeshPro labels.
 */
using TMPro;
using UnityEngine;

public class MENU_Controller : MonoBehaviour
{
    public GameObject OPTIONS;

    /// <summary>
    /// Set by the first Awake; a later copy destroys its own GameObject, so Instance keeps pointing
    /// at the first menu.
    /// </summary>
    private static MENU_Controller instance;
    public static MENU_Controller Instance { get { return instance; } }

    //Player
    public bool MASTER = true;
    public int ChipHealth = 100;
    public int ChipStamina = 100;
    public int ChipStrength = 5;
    public int ChipSpirit = 5;
    public int PlayerSugar = 500;
    public int PlayerCost = 100;
    //Point
    public Transform Point;
    public MeshRenderer PointMshRnd;
    public Color PointColor;
    /// <summary>
    /// Pointer stops. Awake parses the first one's name as column and row, and FindAndMove searches
    /// all of them by name text.
    /// </summary>
    public Transform[] Position;
    int Column;
    int Row;
    public bool PositionFound;
    string NextPosition;
    private enum MenuMode
    {
        HORIZONTAL,
        VERTICAL
    }
    MenuMode mode;
    //Stats
    public TextMeshPro SugarNumber;
    public TextMeshPro CostNumber;
    /// <summary>
    /// The Position the pointer is on. StatConfirm and the skill keys choose their action by its
    /// name.
    /// </summary>
    Transform Button;
    public TextMeshPro HealthNumber;
    public TextMeshPro StaminaNumber;
    public TextMeshPro StrengthNumber;
    public TextMeshPro SpiritNumber;
    //Skills
    public System.Collections.Generic.List<string> LearnedSkill;
    public TextMeshPro[] SkillText;
    public Transform Skill1;
    public Transform Skill2;
    public int Skill1Index = 0, Skill2Index = 0;

    public TextMeshPro Playtime;
    public TextMeshPro Completion;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        //Enable Options at start to get components
        OPTIONS.SetActive(true);
        // The material colour is copied once so that Update can change only its alpha each frame.
        PointColor = PointMshRnd.materials[0].color;
        Point.position = Position[0].position;
        // For a first position named 11, Column and Row both start at 1.
        Column = int.Parse(Position[0].name.Substring(0, 1));
        Row = int.Parse(Position[0].name.Substring(1, 1));
        Button = Position[0];
        OPTIONS.SetActive(false);

        UpdateData();
    }

    void Update()
    {
        if (MASTER)
        {
            if (Input.GetKeyDown(KeyCode.O)) //Button 'A'
            {
                // Rows 1 to 4 are the stats, 5 and 6 the skill slots, and 7 the options button.
                if (Row <= 4)
                {
                    if (PlayerSugar >= PlayerCost)
                    {
                        // Clearing MASTER stops Update from handling any menu key while it stays
                        // false.
                        MASTER = false;
                        PLAYER_Controller.Instance.StatUpgradeCheck();
                    }
                    else if (PlayerSugar <= PlayerCost)
                    {
                        WORLD_Controller.Instance.Audio("No");
                    }
                }
                else if (Row >= 5 && Row != 7)
                {
                    // Cycling needs at least two learned skills; with one or none, only the
                    // refusal sound plays.
                    if (LearnedSkill.Count >= 2)
                    {
                        WORLD_Controller.Instance.Audio("SkillChange");
                        switch (Button.name)
                        {
                            case "15":
                                // Both slots step backwards through the list, and SkillChanger
                                // wraps -1 round to the last skill.
                                Skill1Index -= 1;
                                SkillChanger();
                                break;
                            case "16":
                                Skill2Index -= 1;
                                SkillChanger();
                                break;
                            default:

                                break;
                        }
                    }
                    if (LearnedSkill.Count <= 1)
                    {
                        WORLD_Controller.Instance.Audio("No");
                    }
                }
                else if (Row == 7) //Change Options
                {
                    WORLD_Controller.Instance.Audio("SkillChange");
                    // The options object takes this menu's place at the same position and rotation
                    // before this one is hidden.
                    OPTIONS.SetActive(true);
                    OPTIONS.transform.position = transform.position;
                    OPTIONS.transform.rotation = transform.rotation;
                    gameObject.SetActive(false);
                }
            }

            else if (Input.GetKeyDown(KeyCode.P)) //Close Menu
            {
                PLAYER_Controller.Instance.ToggleObject();
                WORLD_Controller.Instance.Audio("MenuClose");
                gameObject.SetActive(false);
                PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.STILL;
            }
            else if (Input.GetKeyDown(KeyCode.W)) //Up
            {
                // Each movement key changes Row or Column first, then FindAndMove looks for a
                // button with the new name.
                mode = MenuMode.VERTICAL;
                Row -= 1;
                FindAndMove();
            }
            else if (Input.GetKeyDown(KeyCode.A)) //Left
            {
                mode = MenuMode.HORIZONTAL;
                Column -= 1;
                FindAndMove();
            }
            else if (Input.GetKeyDown(KeyCode.S)) //Down
            {
                mode = MenuMode.VERTICAL;
                Row += 1;
                FindAndMove();
            }
            else if (Input.GetKeyDown(KeyCode.D)) //Right
            {
                mode = MenuMode.HORIZONTAL;
                Column += 1;
                FindAndMove();
            }
        }
        // PingPong of twice the time has a period of one second, so alpha runs from 0 to 1 and
        // back each second; the pointer also turns one degree per frame.
        PointColor.a = Mathf.PingPong(Time.time * 2f, 1);
        PointMshRnd.materials[0].color = PointColor;
        Point.Rotate(0, 0, 1, Space.Self);
    }

    /// <summary>
    /// Keeps Skill1Index and Skill2Index inside 0..Count-1 after a step of one: -1 wraps to the last
    /// skill and Count wraps to 0. A jump of more than one would not be caught.
    /// </summary>
    private void SkillChanger()
    {
        if (Skill1Index < 0)
        {
            Skill1Index = LearnedSkill.Count - 1;
        }
        if (Skill2Index < 0)
        {
            Skill2Index = LearnedSkill.Count - 1;
        }

        if (Skill1Index == LearnedSkill.Count)
        {
            Skill1Index = 0;
        }
        if (Skill2Index == LearnedSkill.Count)
        {
            Skill2Index = 0;
        }
        SkillText[0].text = LearnedSkill[Skill1Index];
        SkillText[1].text = LearnedSkill[Skill2Index];
    }

    void FindAndMove()
    {
        // Column 1 and Row 3 give the name 13.
        NextPosition = Column.ToString() + Row.ToString();
        // PositionFound is reset on each miss and set on the first match, after which the loop
        // stops.
        for (int i = 0; i < Position.Length; i++)
        {
            if (Position[i].name == NextPosition)
            {
                Point.position = Position[i].position;
                PositionFound = true;
                // Sideways moves play the refusal sound even when they land on a button.
                if (mode == MenuMode.HORIZONTAL)
                {
                    WORLD_Controller.Instance.Audio("No");
                }
                else if (mode == MenuMode.VERTICAL)
                {
                    WORLD_Controller.Instance.Audio("PointMove");
                }
                Button = Position[i];
                break;
            }
            else
            {
                PositionFound = false;
            }
        }

        if (!PositionFound)
        {
            // Leaving the grid wraps. A step to column 2 or 0 returns to column 1, going below row
            // 7 returns to row 1, and going above row 1 returns to row 7; then the search runs
            // again. For example, Down on row 7 makes Row 8, 18 is not found, Row becomes 1, and
            // 11 is selected.
            switch (mode)
            {
                case MenuMode.HORIZONTAL:
                    if (Column == 2)
                    {
                        Column = 1;
                        FindAndMove();
                    }
                    if (Column == 0)
                    {
                        Column = 1;
                        FindAndMove();
                    }
                    break;
                case MenuMode.VERTICAL:
                    if (Row == 8)
                    {
                        Row = 1;
                        FindAndMove();
                    }
                    if (Row == 0)
                    {
                        Row = 7;
                        FindAndMove();
                    }
                    break;
                default:

                    break;
            }


        }
    }

    /// <summary>
    /// Operation must be Add or Substract exactly as spelt; any other text changes nothing. Results
    /// are clamped to 0..9999, so 9990 plus 20 is stored and shown as 9999.
    /// </summary>
    public void UpdateSugar(string Operation, int Number)
    {
        switch (Operation)
        {
            case "Add":
                PlayerSugar += Number;
                SugarNumber.text = PlayerSugar.ToString();
                if (PlayerSugar >= 9999)
                {
                    PlayerSugar = 9999;
                    SugarNumber.text = "9999";
                }
                break;
            case "Substract":
                PlayerSugar -= Number;
                SugarNumber.text = PlayerSugar.ToString();
                if (PlayerSugar <= 0)
                {
                    PlayerSugar = 0;
                    SugarNumber.text = "0";
                }
                break;
            default:

                break;
        }
    }

    public void UpdateData()
    {
        HealthNumber.text = ChipHealth.ToString();
        StaminaNumber.text = ChipStamina.ToString();
        StrengthNumber.text = ChipStrength.ToString();
        SpiritNumber.text = ChipSpirit.ToString();
        SugarNumber.text = PlayerSugar.ToString();
        CostNumber.text = PlayerCost.ToString();
    }

    public void SetCompletion()
    {
        // Takes the text before the last percent sign, so 30% becomes 40%. Without a percent sign,
        // LastIndexOf gives -1 and Remove throws.
        int percent = int.Parse(Completion.text.Remove(Completion.text.LastIndexOf('%')));
        Completion.text = (percent + 10).ToString() + "%";
    }

    public void StatConfirm()
    {
        // A stat already at its cap plays the refusal sound and returns before any sugar is spent.
        switch (Button.name)
        {
            case "11": //Health
                if (ChipHealth >= 999)
                {
                    WORLD_Controller.Instance.Audio("No");
                    ChipHealth = 999;
                    return;
                }
                break;
            case "12": //Stamina
                if (ChipStamina >= 999)
                {
                    WORLD_Controller.Instance.Audio("No");
                    ChipStamina = 999;
                    return;
                }

                break;
            case "13": //Strength
                if (ChipStrength >= 99)
                {
                    WORLD_Controller.Instance.Audio("No");
                    ChipStrength = 99;
                    return;
                }

                break;
            case "14": //Spirit
                if (ChipSpirit >= 99)
                {
                    WORLD_Controller.Instance.Audio("No");
                    ChipSpirit = 99;
                    return;
                }
                break;
            default:
                break;
        }
        WORLD_Controller.Instance.Audio("Gain");  //Success
        // Each raise spends the current cost and makes the next one 100 dearer: with 500 sugar and
        // a cost of 100, sugar drops to 400 and the cost rises to 200.
        PlayerSugar -= PlayerCost;
        PlayerCost += 100;
        if (PlayerCost >= 9999)
        {
            PlayerCost = 9999;
            CostNumber.text = "9999";
        }
        switch (Button.name) //Raise Stat
        {
            case "11":
                // A raise stops at the cap: Health at 990 becomes 999.
                ChipHealth = Mathf.Min(ChipHealth + 10, 999);
                break;
            case "12":
                ChipStamina = Mathf.Min(ChipStamina + 10, 999);
                break;
            case "13":
                ChipStrength += 1;
                break;
            case "14":
                ChipSpirit += 1;
                break;
            default:

                break;
        }
        // Refreshes every label, including sugar, which was changed above without updating its
        // text.
        UpdateData();
    }
}
