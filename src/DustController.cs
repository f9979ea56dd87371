/*
 * Remembers a start position and a last accepted position. On entering any trigger it flags an
 * obstacle, and it snaps back to the last accepted position when ElectricBox_Controller has
 * nothing selected.
 */
using UnityEngine;

public class DustController : MonoBehaviour
{
	public Vector3 OriginPosition;
	public Vector3 PreviousPosition;
	public Vector3 NextPosition;
	public bool Obstacle;

	void Awake()
    {
		GetPreviousPosition();
	}

	public void GetOriginPosition()
    {
		OriginPosition = transform.position;
    }

	public void GetPreviousPosition()
    {
		PreviousPosition = transform.position;
    }

	void OnTriggerEnter(Collider other)
    {
		Obstacle = true;
		if (ElectricBox_Controller.Instance.Selected == null)
        {
			transform.position = PreviousPosition;
		}
		ElectricBox_Controller.Instance.SetPreviousPosition();
    }

	void OnTriggerExit(Collider other)
    {
		Obstacle = false;
    }

	/// <summary>
	/// Returns to the position stored by GetOriginPosition.
	/// </summary>
	public void Reset()
    {
		transform.position = OriginPosition;
    }
}
