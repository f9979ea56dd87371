/*
 * Moves a chip in 0.1 steps and quarter turns with W, A, D and S, and fires its two skills with O
 * and P, but only while it is Master and STILL. Each action moves mode away from STILL before
 * starting its coroutine, so input is ignored until Forward or Rotate finishes. With Master set,
 * the finished coroutine restores STILL and re-casts the forward ray that fills InFront. Trigger
 * hits set Obstacle, which Forward watches so it can pull the step back. The Set methods reset run
 * state, pose, stats copied from MC, and the two skill objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CHIP_Controller : MonoBehaviour {
    public MENU_Controller MC;
    public enum ChipMode {STILL, MOVING, SKILL};
    public ChipMode mode;
    public bool Master = true;
    
    //Position
    float StartX;
    float StartY = -0.2f;
    float FixedZ = -0.005f;
    Vector3 StartRotation = new Vector3(-90f, -90f, -90f);

    //Sight
    public bool Obstacle;
    float ForwardLineLength = 0.1f;
    public string InFront;
    
    //Movement
    int ForwardSpeed = 4;
    Vector3 ForwardVector = Vector3.forward;
    int ForwardAmount = 10;    
    float RotateSpeed = 2f;
    Vector3 RotateVector = Vector3.up;
    /// <summary>
    /// Encodes facing as -1 Up, 0 Left, 1 Down and -2 Right; Rotate steps it around this cycle and
    /// derives Facing from it.
    /// </summary>
    int FacingNumber = -1;
    public string Facing;

    //Stats
    public bool NoDamageBonus = true;
    public int MaxHealth;
    public int CurrentHealth;
    public int MaxStamina;
    public int CurrentStamina;
    public int Strength;
    public int Spirit;
    public int Moves;

    //Skills
    public Transform Skills;
    public GameObject Skill1, Skill2;
    public ParticleSystem DefeatParticle;

    void Update() {
        // The else-if chain handles at most one key per frame, in the order W, A, D, S, O, P.
        if(Master == true && mode == ChipMode.STILL) {
            //Movement
            if(Input.GetKeyDown(KeyCode.W)) {
                mode = ChipMode.MOVING;
                StartCoroutine(Forward(ForwardVector/ForwardAmount));
            } else if(Input.GetKeyDown(KeyCode.A)) {
                mode = ChipMode.MOVING;
                StartCoroutine(Rotate(90));
            } else if(Input.GetKeyDown(KeyCode.D)) {
                mode = ChipMode.MOVING;
                StartCoroutine(Rotate(-90));
            } else if(Input.GetKeyDown(KeyCode.S)) {
                mode = ChipMode.MOVING;                
                StartCoroutine(Rotate(180));
            }
            //Skills
            else if(Input.GetKeyDown(KeyCode.O)) {
                // A slot holding the child named Empty means no skill is equipped, so only the
                // refusal sound plays.
                if(Skill1.name != "Empty") {
                    // If Cost exceeds CurrentStamina, nothing happens: no mode change, no Moves
                    // count and no sound; otherwise mode stays SKILL until it is set again
                    // elsewhere, for example by SetInformation.
                    if(Skill1.GetComponent<SkillHelperController>().Cost <= CurrentStamina) {
                        Moves++;
                        mode = ChipMode.SKILL;
                        Skill1.SetActive(true);
                    }
                } else {
                    WORLD_Controller.Instance.Audio("No");
                }
            } else if(Input.GetKeyDown(KeyCode.P)) {
                if(Skill2.name != "Empty") {
                    if(Skill2.GetComponent<SkillHelperController>().Cost <= CurrentStamina) {
                        Moves++;
                        mode = ChipMode.SKILL;
                        Skill2.SetActive(true);
                    }
                } else {   
                    WORLD_Controller.Instance.Audio("No");
                }
            }
        }
    }

    public void SetInformation() {
        // Facing and FacingNumber go back to the Up state (-1) whatever the transform's rotation
        // is; only SetPosition restores the rotation itself.
        transform.GetChild(0).gameObject.SetActive(true);
        mode = ChipMode.STILL;
        NoDamageBonus = true;
        Moves = 0;
        Obstacle = false;
        InFront = "None";        
        Facing = "Up";
        FacingNumber = -1;
    }
    public void SetPosition() {
        transform.localPosition = new Vector3(StartX, StartY, FixedZ);
        transform.localEulerAngles = StartRotation;
    }
    public void SetStats() {
        MaxHealth = MC.ChipHealth;
        MaxStamina = MC.ChipStamina;
        CurrentHealth = MaxHealth;
        CurrentStamina = MaxStamina;
        Strength = MC.ChipStrength;
        Spirit = MC.ChipSpirit;
    }
    public void SetSkills() {
        // Skill objects are looked up by the names shown in the menu's two skill texts; a name
        // with no matching child under Skills makes Find return null, and the .gameObject access
        // then throws.
        Skill1 = Skills.Find(MC.SkillText[0].text).gameObject;
        Skill2 = Skills.Find(MC.SkillText[1].text).gameObject;
    }

    //Movement
    IEnumerator Forward(Vector3 step) {
        // step is ForwardVector/ForwardAmount, a 0.1 local step; each frame moves
        // step*ForwardSpeed*deltaTime and adds ForwardSpeed*deltaTime to elapsed, so the loop
        // lasts about 1/4 s and covers close to one full step.
        Vector3 From = transform.localPosition;
        float elapsed = 0f;   
        while(elapsed < 1f) {
            if(Obstacle == false) {
                transform.Translate(step * ForwardSpeed * Time.deltaTime);
                elapsed += ForwardSpeed * Time.deltaTime;
                yield return null;
            } else if(Obstacle == true) {
                // Once Obstacle is set, the chip is pulled back toward From at up to ForwardSpeed
                // units per second, and reaching From ends the loop early.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, From, ForwardSpeed * Time.deltaTime);
                if(transform.localPosition == From) {
                    break;
                }
                elapsed += ForwardSpeed * Time.deltaTime;
                yield return null;
            }
        } 
        if(Obstacle == false) {
            Moves += 2;
            // Rounding x and y to one decimal removes deltaTime drift, e.g. 0.2999 becomes
            // Round(2.999)/10 = 0.3, and z is forced to FixedZ; a completed step adds two to
            // Moves.
            transform.localPosition = new Vector3(Mathf.Round(transform.localPosition.x * 10) / 10.0f , Mathf.Round(transform.localPosition.y * 10) / 10.0f, FixedZ);
        } else if (Obstacle == true) {
            transform.localPosition = From;
            transform.localPosition = new Vector3(Mathf.Round(transform.localPosition.x * 10) / 10.0f , Mathf.Round(transform.localPosition.y * 10) / 10.0f, FixedZ);
            Obstacle = false;
        }

        if(Master == true) {
            mode = ChipMode.STILL;
            ForwardLine();
        }
    }
    IEnumerator Rotate(float angle) {
        Quaternion From = transform.rotation;
        Quaternion To = transform.rotation;
        // Right-multiplying turns the chip about its own local up axis; Slerp then eases from From
        // to To over 1/RotateSpeed = 0.5 s, and the rotation is snapped to To afterwards because
        // elapsed stops short of 1.
        To *= Quaternion.Euler(RotateVector * angle);
        float elapsed = 0f;
        while(elapsed < 1f) {
            transform.rotation = Quaternion.Slerp(From, To, elapsed);
            elapsed += RotateSpeed * Time.deltaTime;
            yield return null; 
        }
        transform.rotation = To;

        // A +90 turn cycles -1, 0, 1, -2 (Up, Left, Down, Right) and -90 runs the other way; 180
        // adds or subtracts 2 to stay in range, e.g. Up -1+2 = 1 Down and Down 1-2 = -1 Up; any
        // other angle leaves the number unchanged.
        if(angle == 90) {
            if(FacingNumber == 1) {
                 FacingNumber = -2;
            } else {
                 FacingNumber++;
            }
        } else if(angle == -90) {
            if(FacingNumber == -2) {
                 FacingNumber = 1;
            } else {
                 FacingNumber--;
            }
        } else if(angle == 180) {
            if(FacingNumber == 0 || FacingNumber == 1) {
                FacingNumber = FacingNumber - 2;
            } else {
                FacingNumber = FacingNumber + 2;
            } 
        }

        switch(FacingNumber) {
            case 1:
                Facing = "Down";
                break;
            case 0:
                Facing = "Left";
                break;
            case -1:
                Facing = "Up";
                break;
            case -2:
                Facing = "Right";
                break;
        }
        if(Master == true) {
            mode = ChipMode.STILL;
            ForwardLine();
        }
    }
    public void ForwardLine() {
        RaycastHit hit;
        // Casts from the chip's world position along its local forward axis for one step length;
        // InFront gets the hit object's tag or "None", and the debug ray also lasts
        // ForwardLineLength seconds.
        if(Physics.Raycast(transform.position, transform.TransformDirection(ForwardVector), out hit, ForwardLineLength)) {
            InFront = hit.collider.gameObject.tag;
            Debug.DrawRay(transform.position, transform.TransformDirection(ForwardVector) * hit.distance, Color.red, ForwardLineLength, false);
        } else {
            InFront = "None";
            Debug.DrawRay(transform.position, transform.TransformDirection(ForwardVector) * ForwardLineLength, Color.red, ForwardLineLength, false);
        }
    }
    public void OnTriggerEnter(Collider ChipTrigger) {
        // Walls are matched by tag but enemies by the object name ENEMY; either sets Obstacle,
        // which makes a running Forward reverse, and in SKILL mode no hit sets it.
        if(mode != ChipMode.SKILL) {
            if(ChipTrigger.tag == "Wall") {
                Obstacle = true;
                WORLD_Controller.Instance.Audio("ScenarioHit");
            } else if(ChipTrigger.name == "ENEMY") {
                Obstacle = true;
                WORLD_Controller.Instance.Audio("NPCHit");
            }
        }
    }
}
