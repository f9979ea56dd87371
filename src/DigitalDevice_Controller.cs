/*
 * Drives a three-digit code pad. W, A, S and D move a spinning, blinking cursor between cells
 * named by their column and row digits, and O acts on the cell under it. In columns 1 to 3, row 1
 * raises a digit and row 2 lowers it; column 4 submits the code on row 1 and closes the pad on row
 * 2. FindAndMove looks up each new cell and wraps at the edges.
 */
using UnityEngine;
using TMPro;

public class DigitalDevice_Controller : MonoBehaviour
{
	public Transform Point;
	public MeshRenderer PointMshRnd;
	public Color PointColor;
	public Transform[] Position;
	public int Column;
	public int Row;
	public bool PositionFound;
	public string ActualPosition;
	MenuMode mode;

	public TextMeshPro Text;
	public TextMeshPro[] Digit;

	int root;
	int n;

	void Awake()
    {
		// The material colour is cached once so Update can rewrite only its alpha each frame.
		PointColor = PointMshRnd.materials[0].color;

		Point.position = Position[0].position;
		// Each Position name must start with a column digit and then a row digit, such as 11 for
		// column 1, row 1.
		Column = int.Parse(Position[0].name.Substring(0, 1));
		Row = int.Parse(Position[0].name.Substring(1, 1));
	}

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.W))
		{
			mode = MenuMode.VERTICAL;
			Row--;
			FindAndMove();
		}
		else if (Input.GetKeyDown(KeyCode.A))
		{
			mode = MenuMode.HORIZONTAL;
			Column--;
			FindAndMove();
		}
		else if (Input.GetKeyDown(KeyCode.S))
		{
			mode = MenuMode.VERTICAL;
			Row++;
			FindAndMove();
		}
		else if (Input.GetKeyDown(KeyCode.D))
		{
			mode = MenuMode.HORIZONTAL;
			Column++;
			FindAndMove();
		}
		else if(Input.GetKeyDown(KeyCode.O))
		{
			if (Row == 1)
			{
				if(Column == 4)
				{
					root = 0;
					// The three digit texts are joined, offset by 105 and reduced by repeated
					// digit sums to one digit. For digits 0, 0, 8 this gives 113, then 1 + 1 + 3 =
					// 5, which unlocks.
					n = int.Parse(Digit[1].text + Digit[2].text + Digit[3].text) + 105;
					while (n > 0 || root > 9)
					{
						if (n == 0)
						{
							n = root;
							root = 0;
						}
						root += n % 10;
						n /= 10;
					}
					if(root == 5)
                    {
						WORLD_Controller.Instance.Audio("Whistle");
						PLAYER_Controller.Instance.SolveDigitalDevice();
						WORLD_Controller.Instance.Hide("LockedDoor");
						Text.text = "UNLOCKED";
						gameObject.SetActive(false);
					} else if(root != 5)
                    {
						WORLD_Controller.Instance.Audio("No");
                    }
				} else if (Column <= 3)
                {
					WORLD_Controller.Instance.Audio("Gain");
					// The pad's digits sit at Digit[1] to Digit[3], indexed directly by Column.
					// Raising 9 wraps to 0, and lowering 0 below wraps to 9.
					if(int.Parse(Digit[Column].text) >= 9)
                    {
						Digit[Column].text = "0";
                    } else
                    {
						Digit[Column].text = (int.Parse(Digit[Column].text) + 1).ToString();
                    }
                }
			} else if (Row == 2)
			{
				if (Column == 4)
				{
					WORLD_Controller.Instance.Show("DigitalDevice");
					WORLD_Controller.Instance.Audio("MenuClose");
					PLAYER_Controller.Instance.mode = PLAYER_Controller.PlayerMode.STILL;
					gameObject.SetActive(false);
				}
				else if (Column <= 3)
				{
					WORLD_Controller.Instance.Audio("Lose");
					if (int.Parse(Digit[Column].text) <= 0)
					{
						Digit[Column].text = "9";
					}
					else
					{
						Digit[Column].text = (int.Parse(Digit[Column].text) - 1).ToString();
					}
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.P))
		{
			WORLD_Controller.Instance.Audio("No");
		}

		// Alpha sweeps from 0 to 1 and back once a second, and the cursor turns one degree per
		// frame.
		PointColor.a = Mathf.PingPong(Time.time * 2, 1);
		PointMshRnd.materials[0].color = PointColor;
		Point.Rotate(0, 0, 1, Space.Self);
	}

	void FindAndMove()
	{
		ActualPosition = Column.ToString() + Row.ToString();

		for (int i = 0; i < Position.Length; i++)
		{
			if (Position[i].name == ActualPosition)
			{
				Point.position = Position[i].position;
				PositionFound = true;
				WORLD_Controller.Instance.Audio("PointMove");
				break;
			}
			else
			{
				// Each mismatch clears the flag, and a match sets it and stops the loop, so it
				// ends true only if some name matches.
				PositionFound = false;
			}
		}

		// Stepping past an edge wraps and retries: column 5 becomes 1, column 0 becomes 4, row 3
		// becomes 1 and row 0 becomes 2. Any other miss leaves the cursor where it was.
		if(PositionFound == false)
		{
			switch (mode)
			{
				case MenuMode.HORIZONTAL:
					if(Column == 5)
					{
						Column = 1;
						FindAndMove();
					}
					else if(Column == 0)
					{
						Column = 4;
						FindAndMove();
					}
					break;
				case MenuMode.VERTICAL:
					if(Row == 3)
					{
						Row = 1;
						FindAndMove();
					}
					else if(Row == 0)
					{
						Row = 2;
						FindAndMove();
					}
					break;
			}
			ActualPosition = Column.ToString() + Row.ToString();
		}
	}

	enum MenuMode
    {
		HORIZONTAL, VERTICAL
	}
}
