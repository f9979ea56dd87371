/*
 * Runs the title screen as a three-state machine that Update drives each frame. In CONTROLS a
 * counter charges every frame and on key presses until it reaches 549, which switches to START.
 * START moves two pointer objects over four menu rows with W and S, and O confirms a row, which
 * can go back to CONTROLS, open CREDITS or leave the title. CREDITS returns to START only on P.
 * Sounds and leaving the title go through WORLD_Controller.Instance and
 * PLAYER_Controller.Instance.
 */
using UnityEngine;
using TMPro;

public class TitleController : MonoBehaviour
{
    public enum TitleMode
    {
        CONTROLS,
        START,
        CREDITS,
    }
    public TitleMode mode;

    public GameObject ControlsDisplay;
    /// <summary>
    /// Frames plus key bonuses gathered in CONTROLS, set back to 0 when the controls screen is
    /// reopened from the menu.
    /// </summary>
    private int Count;
    public TextMeshPro Charge;

    public GameObject StartLayout;

    public Transform Point1;
    public MeshRenderer PointMshRnd1;
    public Color PointColor1;
    public Transform Point2;
    public MeshRenderer PointMshRnd2;
    public Color PointColor2;
    /// <summary>
    /// Menu row 0 to 3, each shown by a pair of Pos transforms: row 0 uses Pos1/Pos2, row 1
    /// Pos3/Pos4, row 2 Pos5/Pos6, row 3 Pos7/Pos8.
    /// </summary>
    public int Row;
    public Transform Pos1;
    public Transform Pos2;
    public Transform Pos3;
    public Transform Pos4;
    public Transform Pos5;
    public Transform Pos6;
    public Transform Pos7;
    public Transform Pos8;

    public GameObject CreditsText;

    void Start()
    {
        mode = TitleMode.CONTROLS;
    }

    // Update is called once per frame
    void Update()
    {
        if (mode == TitleMode.CONTROLS)
        {
            Count++;
            // Integer division gives one star per 50 counts, so a Count of 120 shows two stars.
            Charge.text = new string('*', Count / 50);

            if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.O) || Input.GetKeyDown(KeyCode.P))
            {
                // Adds 25 once per frame, however many of these keys go down together, since all
                // of them sit in one condition.
                Count += 25;
                WORLD_Controller.Instance.Audio("Gain");
            }

            // Without presses this takes 549 frames, at which point 549 / 50 shows ten stars. The
            // pointers are placed at row 0 on entry.
            if(Count >= 549)
            {
                WORLD_Controller.Instance.Audio("SkillChange");
                Point1.position = Pos1.position;
                Point2.position = Pos2.position;
                Row = 0;
                ControlsDisplay.SetActive(false);
                StartLayout.SetActive(true);
                mode = TitleMode.START;
            }
        }
        else if (mode == TitleMode.START)
        {
            if(Input.GetKeyDown(KeyCode.W))
            {
                Row--;
                WORLD_Controller.Instance.Audio("PointMove");

                // Moving up from row 0 wraps to row 3.
                if (Row == -1) {
                    Point1.position = Pos7.position;
                    Point2.position = Pos8.position;
                    Row = 3;
                }
                else if (Row == 0)
                {
                    Point1.position = Pos1.position;
                    Point2.position = Pos2.position;
                }
                else if (Row == 1)
                {
                    Point1.position = Pos3.position;
                    Point2.position = Pos4.position;
                }
                else if (Row == 2)
                {
                    Point1.position = Pos5.position;
                    Point2.position = Pos6.position;
                }
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                Row++;
                WORLD_Controller.Instance.Audio("PointMove");

                if (Row == 1)
                {
                    Point1.position = Pos3.position;
                    Point2.position = Pos4.position;
                }
                else if (Row == 2)
                {
                    Point1.position = Pos5.position;
                    Point2.position = Pos6.position;
                }
                else if (Row == 3)
                {
                    Point1.position = Pos7.position;
                    Point2.position = Pos8.position;
                }
                else if(Row == 4)
                {
                    Point1.position = Pos1.position;
                    Point2.position = Pos2.position;
                    Row = 0;
                }
            }
            else if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D))
            {
                WORLD_Controller.Instance.Audio("No");
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                if (Row == 0)
                {
                    WORLD_Controller.Instance.Audio("KLOP");
                }
                else if (Row == 1)
                {
                    WORLD_Controller.Instance.Hide("TITLE");
                    PLAYER_Controller.Instance.EnterIntro();

                }
                else if (Row == 2)
                {
                    WORLD_Controller.Instance.Audio("SkillChange");
                    StartLayout.SetActive(false);
                    Charge.text = null;
                    // Resetting Count makes the controls screen charge again from zero.
                    Count = 0;
                    ControlsDisplay.SetActive(true);
                    mode = TitleMode.CONTROLS;
                }
                else if (Row == 3)
                {
                    WORLD_Controller.Instance.Audio("SkillChange");
                    // The mode changes here, so the CREDITS branch starts reading input on the
                    // next frame.
                    mode = TitleMode.CREDITS;
                    StartLayout.SetActive(false);
                    CreditsText.SetActive(true);
                }
            }
            else if(Input.GetKeyDown(KeyCode.P))
            {
                WORLD_Controller.Instance.Audio("No");
            }

            // PingPong of Time.time * 2 over 1 takes alpha from 0 to 1 and back once per second.
            // Both pointers share this value, so they blink together.
            PointColor1.a = Mathf.PingPong(Time.time * 2, 1f);
            PointMshRnd1.materials[0].color = PointColor1;
            // The two pointers turn one degree per frame in opposite directions, so their speed
            // follows the frame rate.
            Point1.Rotate(0, 0, 1, Space.Self);

            PointColor2.a = Mathf.PingPong(Time.time * 2, 1f);
            PointMshRnd2.materials[0].color = PointColor2;
            Point2.Rotate(0, 0, -1, Space.Self);
        }
        else if (mode == TitleMode.CREDITS)
        {
            // O does nothing here but play the refusal sound, so only P leaves the credits.
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.O))
            {
                WORLD_Controller.Instance.Audio("No");
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                WORLD_Controller.Instance.Audio("SkillChange");
                mode = TitleMode.START;
                CreditsText.SetActive(false);
                StartLayout.SetActive(true);
            }
        }
    }
}
