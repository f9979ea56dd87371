/*
 * Scene-wide controller exposed through the static Instance: the first copy to run Awake becomes
 * it and any later copy's GameObject is destroyed. Start launches a once-per-second coroutine that
 * counts playtime and writes it to the menu's label. Other methods act on inspector-assigned
 * references by string key: Hide and Show toggle level objects, Audio plays a named sound, and the
 * Call methods start a rotation coroutine on every light or NPC. Unmatched keys are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WORLD_Controller : MonoBehaviour
{
    /// <summary>
    /// Playtime counts whole seconds since Start; the other three are recomputed from it on every
    /// tick.
    /// </summary>
    public int Playtime;
    public int Seconds;
    public int Minutes;
    public int Hours;

    /// <summary>
    /// Each entry must carry a LightController or NPCController respectively, as the Call methods
    /// fetch it with GetComponent.
    /// </summary>
    public Transform[] Light;
    public Transform[] NPC;

    public GameObject DigitalDevice;
    public GameObject LockedDoor;
    public GameObject ElectricBox;
    public GameObject Ladder;

    public GameObject Level1;
    public GameObject TITLE;
    public GameObject IntroMessageCover;

    public GameObject END;

    public AudioSource KLOP;
    public AudioSource BreakableWall;
    public AudioSource ScenarioHit;
    public AudioSource AirVentHit;
    public AudioSource NPCHit;
    public AudioSource ChestHit;
    public AudioSource KeyHit;
    public AudioSource Key;
    public AudioSource DigitalDeviceHit;
    public AudioSource Sticker;
    public AudioSource RadioHit;
    public AudioSource MenuOpen;
    public AudioSource MenuClose;
    public AudioSource PointMove;
    public AudioSource SkillChange;
    public AudioSource No;
    public AudioSource Gain;
    public AudioSource Lose;
    public AudioSource Whistle;

    /// <summary>
    /// Stays null until some copy's Awake has run.
    /// </summary>
    private static WORLD_Controller instance;
    public static WORLD_Controller Instance
    {
        get { return instance; }
    }

    private void Awake ()
    {
        // vSync is turned off because targetFrameRate is ignored while vSyncCount is non-zero.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroys the whole duplicate GameObject, not just this component, so the first
            // instance stays.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        StartCoroutine(CountPlaytime());
    }

    public IEnumerator CountPlaytime()
    {
        while (true)
        {
            // Waits before incrementing, so the label first updates one second after Start.
            yield return new WaitForSeconds(1f);
            Playtime++;
            // E.g. Playtime 3725 gives 1 hour, 2 minutes, 5 seconds, shown as "1:2:5" without zero
            // padding; hours wrap back to 0 at 86400.
            Seconds = Playtime % 60;
            Minutes = (Playtime / 60) % 60;
            Hours = (Playtime / 3600) % 24;
            MENU_Controller.Instance.Playtime.text = Hours.ToString() + ":" + Minutes.ToString() + ":" + Seconds.ToString();
        }
    }

    public void CallLightRotate(float angle)
    {
        // Each rotation runs as its own coroutine on this controller, so all lights turn
        // concurrently.
        for(int i = 0; i < Light.Length; i++)
        {
            StartCoroutine(Light[i].GetComponent<LightController>().LightRotate(angle));
        }
    }

    public void CallNPCRotate(float angle)
    {
        for(int i = 0; i < NPC.Length; i++)
        {
            StartCoroutine(NPC[i].GetComponent<NPCController>().NPCRotate(angle));
        }
    }

    public void Hide(string Object)
    {
        // Keys match exactly and case-sensitively; unknown keys do nothing.
        if (Object == "ElectricBox")
        {
            ElectricBox.SetActive(false);
        }
        else if (Object == "DigitalDevice")
        {
            DigitalDevice.SetActive(false);
        }
        else if (Object == "LockedDoor")
        {
            // Opening the door also renames and retags the device as "SolvedDD"; Unity throws if
            // that tag is not defined in the project.
            DigitalDevice.name = "SolvedDD";
            DigitalDevice.tag = "SolvedDD";
            LockedDoor.SetActive(false);
        }
        else if (Object == "Ladder")
        {
            Ladder.SetActive(false);
        }
        else if (Object == "TITLE")
        {
            // TITLE turns the level and cover materials black, and IntroMessageCover turns them
            // back to white.
            Level1.GetComponent<MeshRenderer>().materials[0].color = Color.black;
            IntroMessageCover.GetComponent<MeshRenderer>().materials[0].color = Color.black;
            TITLE.SetActive(false);
        }
        else if (Object == "IntroMessageCover")
        {
            Level1.GetComponent<MeshRenderer>().materials[0].color = Color.white;
            IntroMessageCover.GetComponent<MeshRenderer>().materials[0].color = Color.white;
            IntroMessageCover.SetActive(false);
        }
    }

    public void Show(string Object)
    {
        // Show has no LockedDoor, TITLE or IntroMessageCover case, so those keys do nothing here.
        if (Object == "ElectricBox")
        {
            ElectricBox.SetActive(true);
        }
        else if (Object == "DigitalDevice")
        {
            DigitalDevice.SetActive(true);
        }
        else if (Object == "Ladder")
        {
            Ladder.SetActive(true);
        }
        else if (Object == "END")
        {
            PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.END;
            END.SetActive(true);
        }
    }

    public void Audio(string Name)
    {
        // Unknown names play nothing; PlayOneShot with the source's own clip lets repeated hits
        // overlap instead of restarting.
        switch (Name)
        {
            case "KLOP":
                KLOP.PlayOneShot(KLOP.clip);
                break;
            case "BreakableWall":
                BreakableWall.PlayOneShot(BreakableWall.clip);
                // Pitch rises by 0.5 on every call and is never reset here, so from a starting
                // pitch of 1 the third call plays at 2.
                BreakableWall.pitch = BreakableWall.pitch + 0.5f;
                break;
            case "ScenarioHit":
                ScenarioHit.PlayOneShot(ScenarioHit.clip);
                break;
            case "AirVentHit":
                AirVentHit.PlayOneShot(AirVentHit.clip);
                break;
            case "NPCHit":
                NPCHit.PlayOneShot(NPCHit.clip);
                break;
            case "ChestHit":
                ChestHit.PlayOneShot(ChestHit.clip);
                break;
            case "KeyHit":
                KeyHit.PlayOneShot(KeyHit.clip);
                break;
            case "Key":
                Key.PlayOneShot(Key.clip);
                break;
            case "DigitalDeviceHit":
                DigitalDeviceHit.PlayOneShot(DigitalDeviceHit.clip);
                break;
            case "Sticker":
                Sticker.PlayOneShot(Sticker.clip);
                break;
            case "RadioHit":
                RadioHit.PlayOneShot(RadioHit.clip);
                break;
            case "MenuOpen":
                MenuOpen.PlayOneShot(MenuOpen.clip);
                break;
            case "MenuClose":
                MenuClose.PlayOneShot(MenuClose.clip);
                break;
            case "PointMove":
                PointMove.PlayOneShot(PointMove.clip);
                break;
            case "SkillChange":
                SkillChange.PlayOneShot(SkillChange.clip);
                break;
            case "No":
                No.PlayOneShot(No.clip);
                break;
            case "Gain":
                Gain.PlayOneShot(Gain.clip);
                break;
            case "Lose":
                Lose.PlayOneShot(Lose.clip);
                break;
            case "Whistle":
                Whistle.PlayOneShot(Whistle.clip);
                break;
        }
    }
}
