/*
 * On each Update it pushes this ball one unit along x or z for the D-pad button GameUiManager
 * holds. The button stays held across frames until ResetControl sets None, which adds zero force.
 */
using UnityEngine;

public class BallUserControl : MonoBehaviour {

	void Update () {
		Vector3 direction = Vector3.zero;
		switch (GameUiManager.Instance.PressedButton) {
		case PressedButton.Up:
			direction = new Vector3(0, 0, 1);
			break;
		case PressedButton.Down:
			direction = new Vector3(0, 0, -1);
			break;
		case PressedButton.Left:
			direction = new Vector3(-1, 0, 0);
			break;
		case PressedButton.Right:
			direction = new Vector3(1, 0, 0);
			break;
		}
		GetComponent<Rigidbody>().AddForce(direction);
	}

	public void ResetControl(){
		GameUiManager.Instance.PressedButton = PressedButton.None;
	}
}
