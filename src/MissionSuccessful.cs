using UnityEngine;

/// <summary>
/// Sits on the parking target. The car entering it moves parking to the next stage.
/// </summary>
public class MissionSuccessful : MonoBehaviour {
	public Gamehandler gameHandlerScript;
	void OnTriggerEnter (Collider other) {
		if (other.gameObject == gameHandlerScript.car) {
			gameHandlerScript.respwanParkingPosition ();
		}
	}
}
