using UnityEngine;

/// <summary>
/// The dust puzzle inside the electric box. With no piece held, A and D move the Point between the
/// pieces and O takes one; a held piece moves a cell with W, A, S and D, and O lets it go. The box
/// works once no piece covers the Contact cell. P leaves it unsolved.
/// </summary>
public class ElectricBox_Controller : MonoBehaviour
{
    public DustController Selected;
    public DustController[] Dust;
    public Transform Contact;
    public Transform Point;
    int Index;

    private static ElectricBox_Controller instance;
    public static ElectricBox_Controller Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Start runs the first time the box shows, so Reset brings every piece back here.
        for (int i = 0; i < Dust.Length; i++)
        {
            Dust[i].GetOriginPosition();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Leave();
        }
        else if (Selected == null)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                Index = (Index + Dust.Length - 1) % Dust.Length;
                WORLD_Controller.Instance.Audio("PointMove");
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                Index = (Index + 1) % Dust.Length;
                WORLD_Controller.Instance.Audio("PointMove");
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                Selected = Dust[Index];
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                Move(0, 1);
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                Move(-1, 0);
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                Move(0, -1);
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                Move(1, 0);
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                Selected = null;
                if (Solved())
                {
                    Solve();
                }
            }
        }
        Point.position = Dust[Index].transform.position;
    }

    /// <summary>
    /// A piece that runs into another piece or the box's wall is put back by its DustController
    /// through SetPreviousPosition.
    /// </summary>
    void Move(float x, float y)
    {
        Selected.GetPreviousPosition();
        Selected.transform.position = Selected.transform.position + new Vector3(x, y, 0);
    }

    public void SetPreviousPosition()
    {
        // DustController calls this whether a piece is held or not.
        if (Selected != null)
        {
            Selected.transform.position = Selected.PreviousPosition;
        }
    }

    bool Solved()
    {
        for (int i = 0; i < Dust.Length; i++)
        {
            if (Dust[i].transform.position == Contact.position)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The world's box is untagged, as the opened chest is, so that it can't be entered again; the
    /// ladder to the exit appears. The dialogue shows the box again and raises completion.
    /// </summary>
    void Solve()
    {
        gameObject.SetActive(false);
        WORLD_Controller.Instance.ElectricBox.tag = "Untagged";
        WORLD_Controller.Instance.Show("Ladder");
        PLAYER_Controller.Instance.EnterDialogue("SolvedElectricBox", "");
    }

    void Leave()
    {
        Selected = null;
        for (int i = 0; i < Dust.Length; i++)
        {
            Dust[i].Reset();
        }
        WORLD_Controller.Instance.Show("ElectricBox");
        WORLD_Controller.Instance.Audio("MenuClose");
        PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.STILL;
        gameObject.SetActive(false);
    }
}
