/*
 * Runs one enemy's grid chase and attacks in a fight. While the enemy is in control, still and
 * alive, Update lets FindChip or Check read three raycasts and turn the gap to the object named
 * CHIP into one string Command. That command plays as a 0.1 step or as a quarter or half turn in a
 * coroutine, which sets mode back to STILL and plans again. Movement covers X first, then Y. Once
 * Finished is set, K, L and O follow what the front, range and back rays see, and P is used when
 * it is Heal and health is low.
 */
using UnityEngine;
using System.Collections;

public class ENEMY_Controller : MonoBehaviour
{
	public CHIP_Controller CC;
	public GameObject CHIP;

	public bool Master = true;
	public EnemyMode mode;
	float StartX;
	float StartY = 0.20f;
	public float DifferenceX;
	public float DifferenceY;
	public int TimesToMoveX;
	public int TimesToMoveY;
	public string DirectionToMoveX;
	public string DirectionToMoveY;

	float FixedZ = -0.005f;
	Vector3 StartRotation = new Vector3(90f, -90f, -90f);

	float FrontLineLength = 0.1f;
	Vector3 FrontVector = Vector3.forward;

	float DistanceLineLength = 0.4f;
	Vector3 DistanceVector = new Vector3(0, 0, 4.0f);

	float BackLineLength = 0.2f;
	Vector3 BackVector = new Vector3(0, 0, -2.0f);

	public bool Finished;
	public string Command;

	public string InFront;
	RaycastHit FrontHit;
	public string InDistance;
	RaycastHit DistanceHit;
	public string InBack;
	RaycastHit BackHit;

	/// <summary>
	/// A forward move covers FrontVector / ForwardAmount, which is 0.1 units, over about one second
	/// at ForwardSpeed 1.
	/// </summary>
	int ForwardSpeed = 1;
	int ForwardAmount = 10;

	float RotateSpeed = 2.0f;
	Vector3 RotateVector = Vector3.up;
	/// <summary>
	/// FacingNumber encodes Facing: 1 is Down, 0 is Left, -1 is Up and -2 is Right. Rotate keeps
	/// the two in step.
	/// </summary>
	int FacingNumber;
	public string Facing;

	public string EnemyName;
	public int Sugar;
	public int MaxHealth;
	public int CurrentHealth;
	public int MaxStamina;
	public int CurrentStamina;
	public int Strength;
	public int Spirit;
	public int DamageMultiplier = 1;
	public Transform Skills;
	public GameObject K;
	public GameObject L;
	public GameObject O;
	public GameObject P;
	/// <summary>
	/// Counts frames while Master is false; Update restores control when the count reaches 666.
	/// </summary>
	public int NoMoveEffectTime = 0;

	public Transform DefeatParticle;

	public enum EnemyMode { STILL, MOVING, SKILL };

	void Update()
	{
		// Acts only while in control, idle and alive. A started coroutine sets MOVING, so no
		// second command starts before the first ends.
		if (Master && mode == EnemyMode.STILL && CurrentHealth > 0)
		{
			// The plan is refreshed only while the CHIP controller is idle.
			if (CC.mode == CHIP_Controller.ChipMode.STILL)
            {
				FindChip();
			}
			if(Finished == false)
			{
				if (Command == "MoveForward")
				{
					// Command is cleared before the coroutine starts so the same move is not
					// replayed.
					Command = "None";
					mode = EnemyMode.MOVING;
					StartCoroutine(Forward(FrontVector / ForwardAmount));
					return;
				}
				else if (Command == "RotateLeft")
				{
					Command = "None";
					mode = EnemyMode.MOVING;
					StartCoroutine(Rotate(90.0f));
					return;
				}
				else if (Command == "RotateRight")
				{
					Command = "None";
					mode = EnemyMode.MOVING;
					StartCoroutine(Rotate(-90.0f));
					return;
				}
				else if (Command == "RotateBack")
				{
					Command = "None";
					mode = EnemyMode.MOVING;
					StartCoroutine(Rotate(180.0f));
					return;
				}
			} else if(Finished == true)
            {
				if (Command == "K")
				{
					// SKILL mode is not cleared here and Command keeps its letter, so Update does
					// nothing more until mode is set back to STILL.
					mode = EnemyMode.SKILL;
					K.SetActive(true);
					FIGHT_Controller.Instance.LearnSkill(K.tag);
					return;
				} else if (Command == "L")
				{
					mode = EnemyMode.SKILL;
					L.SetActive(true);
					FIGHT_Controller.Instance.LearnSkill(L.tag);
					return;
				}
				else if (Command == "O")
				{
					mode = EnemyMode.SKILL;
					O.SetActive(true);
					FIGHT_Controller.Instance.LearnSkill(O.tag);
					return;
				}
				else if (Command == "P")
				{
					mode = EnemyMode.SKILL;
					P.SetActive(true);
					FIGHT_Controller.Instance.LearnSkill(P.tag);
					return;
				}
			}
		} else if(Master == false && CurrentHealth > 0)
        {
			// Counts frames, not seconds, so how long control stays lost depends on frame rate.
			NoMoveEffectTime++;
			if (NoMoveEffectTime >= 666)
			{
				NoMoveEffectTime = 0;
				Master = true;
				mode = EnemyMode.STILL;
			}
        }
	}

	public void SetInformation()
    {
		// Readies a new fight: the enemy faces Down with no plan and multiplier 1, and its sensors
		// start as if CHIP were at range.
		transform.GetChild(0).gameObject.SetActive(true);
		mode = EnemyMode.STILL;
		Command = "None";
		NoMoveEffectTime = 0;
		DamageMultiplier = 1;

		FacingNumber = 1;
		Facing = "Down";

		InFront = "None";
		InDistance = "CHIP";
		InBack = "None";
	}

	public void SetEnemy()
    {
		// Index 1 and index 2 pick their presets, and any other value falls to the default. Skills
		// are children of Skills found by name, with Empty filling the slots that FindChip skips
		// for L and O.
		switch (PreFightController.Instance.EnemyIndex)
		{
			case 1:
				EnemyName = "Lollipop";
				Sugar = 300;
				MaxHealth = 100;
				CurrentHealth = MaxHealth;
				MaxStamina = 300;
				CurrentStamina = MaxStamina;
				Strength = 5;
				Spirit = 1;
				K = Skills.Find("Slash").gameObject;
				L = Skills.Find("Empty").gameObject;
				O = Skills.Find("Empty").gameObject;
				P = Skills.Find("Empty").gameObject;
				break;
			case 2:
				EnemyName = "Jelly";
				Sugar = 500;
				MaxHealth = 500;
				CurrentHealth = MaxHealth;
				MaxStamina = 300;
				CurrentStamina = MaxStamina;
				Strength = 20;
				Spirit = 1;
				K = Skills.Find("Slash").gameObject;
				L = Skills.Find("Shoot").gameObject;
				O = Skills.Find("Empty").gameObject;
				P = Skills.Find("Empty").gameObject;
				break;
			default:
				EnemyName = "Icepop";
				Sugar = 100;
				MaxHealth = 150;
				CurrentHealth = MaxHealth;
				MaxStamina = 150;
				CurrentStamina = MaxStamina;
				Strength = 1;
				Spirit = 1;
				K = Skills.Find("Slash").gameObject;
				L = Skills.Find("Empty").gameObject;
				O = Skills.Find("Empty").gameObject;
				P = Skills.Find("Empty").gameObject;
				break;
		}
	}

	public void SetPosition()
    {
		// StartX is never assigned in this class, so the enemy is placed at (0, 0.2, -0.005)
		// locally.
		transform.localPosition = new Vector3(StartX, StartY, FixedZ);
		transform.localEulerAngles = StartRotation;
    }

	IEnumerator Forward(Vector3 step)
	{
		float elapsed = 0.0f;
		
		// A CHIP directly in front cancels the step, but the STILL reset below still runs.
		Check();

		if (!(InFront == "CHIP"))
		{
			while (elapsed < 1)
			{
				transform.Translate(step * ForwardSpeed * Time.deltaTime);
				// elapsed advances by the same factor as the translation, so the total is about
				// one step whatever the frame rate.
				elapsed += ForwardSpeed * Time.deltaTime;
				yield return null;
			}

			// Snapping X and Y to the 0.1 grid removes frame-time drift, so 0.3012 becomes 0.3,
			// and Z goes back to FixedZ.
			transform.localPosition = new Vector3(Mathf.Round(transform.localPosition.x * 10.0f) / 10.0f, Mathf.Round(transform.localPosition.y * 10.0f) / 10.0f, FixedZ);
		}

		// Check runs at once, so the next Command is ready on the following Update.
		if (mode == EnemyMode.MOVING)
		{
			mode = EnemyMode.STILL;
            Check();
        }
	}

	IEnumerator Rotate(float angle)
	{
		Quaternion from = transform.rotation;
		Quaternion to = transform.rotation;
		to *= Quaternion.Euler(RotateVector * angle);

		float elapsed = 0.0f;

		// At RotateSpeed 2 the turn takes about half a second, and the final assignment closes the
		// gap the slerp leaves.
		while (elapsed < 1)
		{
			transform.rotation = Quaternion.Slerp(from, to, elapsed);
			elapsed += RotateSpeed * Time.deltaTime;
			yield return null;
		}

		transform.rotation = to;

		// Exact float cases match because Update passes only the literals 90, -90 and 180. Left
		// turns count up and right turns count down, wrapping between 1 and -2. Down (1) plus 90
		// gives Right (-2), and Left (0) plus 180 gives -2, also Right.
		switch (angle)
        {
			case (90.0f):
				if(FacingNumber == 1)
				{
					FacingNumber = -2;
				} else
				{
					FacingNumber++;
				}
				break;
			case (-90.0f):
				if (FacingNumber == -2)
				{
					FacingNumber = 1;
				}
				else
				{
					FacingNumber--;
				}
				break;
			case (180.0f):
				if(FacingNumber == 0 || FacingNumber == 1)
				{
					FacingNumber = FacingNumber - 2;
				} else
				{
					FacingNumber = FacingNumber + 2;
				}
				break;
		}

		switch (FacingNumber)
        {
			case (1):
				Facing = "Down";
				break;
			case (0):
				Facing = "Left";
				break;
			case (-1):
				Facing = "Up";
				break;
			case (-2):
				Facing = "Right";
				break;
        }

		// Without Master the mode stays MOVING until Update's counter returns it to STILL.
		if (Master)
		{
			mode = EnemyMode.STILL;
            Check();
        }
	}

	public void FindChip()
	{
		// Front is checked first, then range, then back. A CHIP in front uses K, or waits when
		// stamina is short; at range the enemy tries L and behind it tries O. A skill that is
		// Empty or unaffordable falls through to planning a move.
		Rays();
		if (InFront == "CHIP")
        {
			// ResetMovement sets Finished, so Update treats the chosen letter as a skill.
			ResetMovement();
			if (K.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
            {
				Command = "K";
				return;
			} else
            {
				ResetMovement();
				return;
			}
		} else if(InDistance == "CHIP")
        {
			ResetMovement();
			if(L.name != "Empty")
            {
				if (L.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
				{
					Command = "L";
					return;
				} else
                {
					FindChipHelper();
				}
			} else
            {
				FindChipHelper();
			}
		} else if(InBack == "CHIP")
        {
			ResetMovement();
			if(O.name != "Empty")
            {
				if (O.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
				{
					Command = "O";
					return;
				}
				else
				{
					FindChipHelper();
				}
			} else
            {
				FindChipHelper();
			}

		} else
        {
			FindChipHelper();
		}
	}

	public void FindChipHelper()
    {
		Finished = false;

		// Positions sit on a 0.1 grid, so the gaps are scaled by 10 and rounded. A CHIP 0.4 to the
		// right and 0.2 below gives 4 X moves Right and 2 Y moves Down.
		DifferenceX = CHIP.transform.localPosition.x - transform.localPosition.x;
		DifferenceY = CHIP.transform.localPosition.y - transform.localPosition.y;

		TimesToMoveX = Mathf.Abs(Mathf.RoundToInt(DifferenceX * 10));
		TimesToMoveY = Mathf.Abs(Mathf.RoundToInt(DifferenceY * 10));

		// Heal takes priority when health is at most half, using integer halving: with MaxHealth
		// 150 the enemy heals at 75 or less.
		if(P.name == "Heal" && CurrentHealth <= MaxHealth/2 && P.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
        {
			Command = "P";
			return;
        } else
        {
			Difference();
			PrepareX();
		}
	}

	public void Difference()
    {
		// A zero difference keeps the previous direction, and PrepareX and PrepareY never read it
		// because the matching count is then 0.
		if(DifferenceX < 0.0f)
        {
			DirectionToMoveX = "Left";
		} else if (DifferenceX > 0.0f)
        {
			DirectionToMoveX = "Right";
		}

		if(DifferenceY < 0.0f)
        {
			DirectionToMoveY = "Down";
		} else if (DifferenceY > 0.0f)
        {
			DirectionToMoveY = "Up";
		}
	}

	public void PrepareX()
    {
		// Each call issues one Command: a turn toward the target, or a forward step that spends
		// one count. Turns spend nothing, so the plan after a turn steps forward. X is used up
		// before PrepareY handles Y.
		if(TimesToMoveX == 0)
        {
			PrepareY();
			return;
        }

		switch (DirectionToMoveX)
        {
			case "Left":
				switch (Facing)
                {
					case "Down":
						Command = "RotateRight";
						break;
					case "Left":
						Command = "MoveForward";
						TimesToMoveX--;
						break;
					case "Up":
						Command = "RotateLeft";
						break;
					case "Right":
						Command = "RotateBack";
						break;
				}
				break;
			case "Right":
				switch (Facing)
				{
					case "Down":
						Command = "RotateLeft";
						break;
					case "Left":
						Command = "RotateBack";
						break;
					case "Up":
						Command = "RotateRight";
						break;
					case "Right":
						Command = "MoveForward";
						TimesToMoveX--;
						break;
				}
				break;
		}
	}

	public void PrepareY()
    {
		// With both counts spent the chase is over, and Finished lets Update accept skill letters.
		if(TimesToMoveY == 0)
        {
			Command = "None";
			Finished = true;
			return;
        }

		switch (DirectionToMoveY)
		{
			case "Down":
				switch (Facing)
				{
					case "Down":
						Command = "MoveForward";
						TimesToMoveY--;
						break;
					case "Left":
						Command = "RotateLeft";
						break;
					case "Up":
						Command = "RotateBack";
						break;
					case "Right":
						Command = "RotateRight";
						break;
				}
				break;
			case "Up":
				switch (Facing)
				{
					case "Down":
						Command = "RotateBack";
						break;
					case "Left":
						Command = "RotateRight";
						break;
					case "Up":
						Command = "MoveForward";
						TimesToMoveY--;
						break;
					case "Right":
						Command = "RotateLeft";
						break;
				}
				break;
		}
	}

	public void Check()
    {
		// Uses the same priorities as FindChip, except that the front branch always returns. The
		// fallback calls PrepareX, which continues the current counts rather than measuring the
		// distance again.
		Rays();
		if (InFront == "CHIP")
        {
			ResetMovement();
			if (K.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
            {
				Command = "K";
			} else
            {
				ResetMovement();
			}
			return;
		}
		else if (InDistance == "CHIP")
		{
			ResetMovement();
			if (L.name != "Empty")
			{
				if (L.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
				{
					Command = "L";
					return;
				}
				else
				{
					FindChipHelper();
				}
			} else
            {
				FindChipHelper();
			}
		}
		else if (InBack == "CHIP")
		{
			ResetMovement();
			if (O.name != "Empty")
			{
				if (O.GetComponent<SkillHelperController>().Cost <= CurrentStamina)
				{
					Command = "O";
					return;
				}
				else
				{
					FindChipHelper();
				}
			} else
            {
				FindChipHelper();
			}
		} else
        {
			PrepareX();
		}
	}

	public void Rays()
	{
		// Each ray stores the name of the object it hits, or None. A CHIP in front or at range
		// also clears any planned movement.
		if (Physics.Raycast(transform.position, transform.TransformDirection(FrontVector), out FrontHit, FrontLineLength))
		{
			InFront = FrontHit.collider.gameObject.name;
			if(InFront == "CHIP")
            {
				ResetMovement();
            }
			Debug.DrawRay(transform.position, transform.TransformDirection(FrontVector) * FrontHit.distance, Color.red, 1, false);
		}
		else
		{
			InFront = "None";
		}

		if (Physics.Raycast(transform.position, transform.TransformDirection(DistanceVector), out DistanceHit, DistanceLineLength))
		{
			// Hits closer than 0.35 count as nothing at range, so only targets near the end of the
			// 0.4 ray count as in range.
			if(DistanceHit.distance >= 0.35f)
            {
				InDistance = DistanceHit.collider.gameObject.name;
				if (InDistance == "CHIP")
				{
					ResetMovement();
				}
				Debug.DrawRay(transform.position, transform.TransformDirection(DistanceVector) * DistanceHit.distance, Color.green, 1, false);
			} else
            {
				InDistance = "None";
			}
		}
		else
		{
			InDistance = "None";
		}

		// The back ray only records the name; FindChip and Check act on it.
		if (Physics.Raycast(transform.position, transform.TransformDirection(BackVector), out BackHit, BackLineLength))
		{
			InBack = BackHit.collider.gameObject.name;
			Debug.DrawRay(transform.position, transform.TransformDirection(BackVector) * BackHit.distance, Color.blue, 1, false);
		}
		else
		{
			InBack = "None";
		}
	}

	public void FindMultiplier()
    {
		// Four rays of length 1.0 go front, back, right and left, and the first that hits CHIP
		// fixes the multiplier: 1 from the front, 3 from behind, 2 from a side. Front is tested
		// first, so it wins, and a miss on every ray leaves 1.
		RaycastHit Hit;

		//Raycast Front
		if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0f, 0f, 9f)), out Hit, 1.0f))
		{
			if (Hit.collider.name == "CHIP")
            {
				DamageMultiplier = 1;
				return;
			} else
            {
				DamageMultiplier = 1;
			}
			Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(0f, 0f, 9f)), Color.magenta, 1, false);
		} else
        {
			DamageMultiplier = 1;
		}

		//Raycast Back
		if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0f, 0f, -9f)), out Hit, 1.0f))
		{
			if (Hit.collider.name == "CHIP")
			{
				DamageMultiplier = 3;
				return;
			}
			else
			{
				DamageMultiplier = 1;
			}
			Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(0f, 0f, -9f)), Color.magenta, 1, false);
		}
		else
		{
			DamageMultiplier = 1;
		}

		//Raycast Right
		if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(9f, 0f, 0f)), out Hit, 1.0f))
		{
			if (Hit.collider.name == "CHIP")
			{
				DamageMultiplier = 2;
				return;
			}
			else
			{
				DamageMultiplier = 1;
			}
			Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(9f, 0f, 0f)), Color.magenta, 1, false);
		}
		else
		{
			DamageMultiplier = 1;
		}

		//Raycast Left
		if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(-9f, 0f, 0f)), out Hit, 1.0f))
		{
			if (Hit.collider.name == "CHIP")
			{
				DamageMultiplier = 2;
				return;
			}
			else
			{
				DamageMultiplier = 1;
			}
			Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(-9f, 0f, 0f)), Color.magenta, 1, false);
		} else
        {
			DamageMultiplier = 1;
		}
	}

	public void ResetMovement()
    {
		// Clears the plan and marks it finished. With Command None, Update idles until FindChip or
		// Check sets a new one.
		Finished = true;
		Command = "None";
		DifferenceX = 0.0f;
		DifferenceY = 0.0f;
		TimesToMoveX = 0;
		TimesToMoveY = 0;
	}
}
