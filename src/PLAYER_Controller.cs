using System.Collections;
using UnityEngine;

/// <summary>
/// The player exploring the level on a 1-unit grid: W steps one cell forward, A/D/S turn, O acts on
/// what is one cell ahead and P opens the menu. Keys are read only in STILL; TITLE, the default,
/// keeps them off while the title shows.
/// </summary>
public class PLAYER_Controller : MonoBehaviour
{
    public enum PlayerMode
    {
        TITLE,
        STILL,
        MOVING,
        DIALOGUE,
        MENU,
        DEVICE,
        FIGHT,
        END
    }
    public PlayerMode mode;

    public GameObject MENU;
    public DialogueController DC;
    public DigitalDevice_Controller DDC;
    public ElectricBox_Controller EBC;

    //Sight
    public RaycastHit hit;
    float ForwardLineLength = 1f;
    public bool Obstacle;
    public bool HasKey;

    //Movement
    int ForwardSpeed = 4;
    Vector3 ForwardVector = Vector3.forward;
    float RotateSpeed = 2f;
    Vector3 RotateVector = Vector3.up;

    private static PLAYER_Controller instance;
    public static PLAYER_Controller Instance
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
        // MENU is active while the scene loads, so that its Awake readies OPTIONS; it hides here.
        MENU.SetActive(false);
    }

    private void Update()
    {
        if (mode == PlayerMode.STILL)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                mode = PlayerMode.MOVING;
                StartCoroutine(Forward(ForwardVector));
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                Turn(-90);
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                Turn(90);
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                Turn(180);
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                Act();
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                WORLD_Controller.Instance.Audio("MenuOpen");
                ToggleObject();
                MENU.SetActive(true);
                mode = PlayerMode.MENU;
            }
        }
    }

    //Movement
    IEnumerator Forward(Vector3 step)
    {
        Vector3 From = transform.position;
        float elapsed = 0f;
        // As for the chip, the whole step is covered as elapsed goes from 0 to 1, and a step into
        // a collider slides back to where it started.
        while (elapsed < 1f)
        {
            if (Obstacle == false)
            {
                transform.Translate(step * ForwardSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, From, ForwardSpeed * Time.deltaTime);
                if (transform.position == From)
                {
                    break;
                }
            }
            elapsed += ForwardSpeed * Time.deltaTime;
            yield return null;
        }
        if (Obstacle == false)
        {
            transform.position = new Vector3(Mathf.Round(transform.position.x), transform.position.y, Mathf.Round(transform.position.z));
        }
        else
        {
            transform.position = From;
            Obstacle = false;
        }
        mode = PlayerMode.STILL;
    }

    /// <summary>
    /// The lights and NPC billboards turn with the view.
    /// </summary>
    void Turn(float angle)
    {
        mode = PlayerMode.MOVING;
        WORLD_Controller.Instance.CallLightRotate(angle);
        WORLD_Controller.Instance.CallNPCRotate(angle);
        StartCoroutine(Rotate(angle));
    }

    IEnumerator Rotate(float angle)
    {
        Quaternion From = transform.rotation;
        Quaternion To = transform.rotation;
        To *= Quaternion.Euler(RotateVector * angle);
        float elapsed = 0f;
        while (elapsed < 1f)
        {
            transform.rotation = Quaternion.Slerp(From, To, elapsed);
            elapsed += RotateSpeed * Time.deltaTime;
            yield return null;
        }
        transform.rotation = To;
        mode = PlayerMode.STILL;
    }

    public void OnTriggerEnter(Collider PlayerTrigger)
    {
        // Any collider stops the step; walls share one sound, the rest play their tag's own.
        Obstacle = true;
        if (PlayerTrigger.tag == "Wall")
        {
            WORLD_Controller.Instance.Audio("ScenarioHit");
        }
        else
        {
            WORLD_Controller.Instance.Audio(PlayerTrigger.tag + "Hit");
        }
    }

    /// <summary>
    /// Acts on what is one cell ahead. Walls and untagged objects do nothing.
    /// </summary>
    void Act()
    {
        if (Physics.Raycast(transform.position, transform.TransformDirection(ForwardVector), out hit, ForwardLineLength))
        {
            switch (hit.collider.tag)
            {
                case "Wall":
                case "Untagged":
                    break;
                case "Key":
                    // The KeyCollider is a child of the key; the key fades away and then calls Key().
                    hit.collider.transform.parent.GetComponent<KeyController>().InvokeRepeating("KeyDeactivation", 0f, 0.1f);
                    WORLD_Controller.Instance.Audio("Key");
                    break;
                case "Chest":
                    // The chest's animation ends in DeactivateChest, which calls Chest().
                    if (HasKey)
                    {
                        hit.collider.GetComponent<ChestController>().OpenChest();
                    }
                    else
                    {
                        EnterDialogue("NotAvailable", "Chest");
                    }
                    break;
                default:
                    EnterDialogue(hit.collider.name, hit.collider.tag);
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the dialogue box with the lines of Name and Tag; DialogueController ends it.
    /// </summary>
    public void EnterDialogue(string Name, string Tag)
    {
        DC.transform.parent.gameObject.SetActive(true);
        DC.SetMessage(Name, Tag);
        mode = PlayerMode.DIALOGUE;
    }

    public void EnterIntro()
    {
        EnterDialogue("?", "");
    }

    /// <summary>
    /// Asks over the open menu; EndStat gives the menu back.
    /// </summary>
    public void StatUpgradeCheck()
    {
        EnterDialogue("Stat", "");
    }

    public void Key()
    {
        HasKey = true;
        EnterDialogue("", "Key");
    }

    public void Chest()
    {
        EnterDialogue("Available", "Chest");
    }

    /// <summary>
    /// The keypad leaves by itself, solved or not.
    /// </summary>
    public void EnterDigitalDevice()
    {
        mode = PlayerMode.DEVICE;
        DDC.gameObject.SetActive(true);
    }

    public void SolveDigitalDevice()
    {
        EnterDialogue("SolvedDigitalDevice", "");
    }

    public void EnterElectricBox()
    {
        mode = PlayerMode.DEVICE;
        EBC.gameObject.SetActive(true);
    }

    public void EnterFight()
    {
        mode = PlayerMode.FIGHT;
        ToggleObject();
        FIGHT_Controller.Instance.EnterFightMode();
    }

    /// <summary>
    /// Hides the level while the menu, the options or a fight is up, and brings it back after.
    /// </summary>
    public void ToggleObject()
    {
        WORLD_Controller.Instance.Level1.SetActive(!WORLD_Controller.Instance.Level1.activeSelf);
    }
}
