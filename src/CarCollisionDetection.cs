/*
 * Fails the level when this object hits anything tagged Car: it stops the handler's timer, hides
 * controls, plays the crash sound, swaps the extra camera for the main one, freezes the car, then
 * has the handler decide the failure.
 */
using UnityEngine;

public class CarCollisionDetection : MonoBehaviour {
	public GameObject car;
	public MissionSuccessful parkingArea;
	public GameObject Camera;
	public GameObject Main_Camera;
	private Collision collision_info;
	public AudioSource collisionSound;
	public Gamehandler gameHandlerScript;
	public float speed = 0.5f;
	private int counter;

	// Use this for initialization
	void Start () {
		counter = 0;
		
	}
	
	// Update is called once per frame
	void Update () {

	}


	void OnCollisionEnter(Collision collision)
	{
				if (collision.gameObject.tag.Equals ("Car")) {
						gameHandlerScript.startTimer = false;
						gameHandlerScript.hideControls ();
						collisionSound.Play ();
						Camera.SetActive (false);
						gameHandlerScript.DeactivateFreeCam ();
						Main_Camera.GetComponent<Camera> ().enabled = true;
						gameHandlerScript.gameFailed = true;
						gameHandlerScript.hit = true;
						// Kinematic mode stops physics moving the car after the crash.
						car.GetComponent<Rigidbody> ().isKinematic = true;
						gameHandlerScript.LevelFailDecisionMaker ();
				}
	}


}
