/*
 * Aims a level-failed camera at a yaw picked from the level number, then circles it around the
 * car. The yaw is chosen once in Start from the assigned Gamehandler's current_level. Update then
 * orbits at 60 degrees per second while shouldRotate stays true, so a full turn takes 6 seconds.
 */
using UnityEngine;

public class CameraRotationLevelFail : MonoBehaviour {
    public GameObject car;

    private float speed;
    public Gamehandler Level_identifier;
    public bool shouldRotate;

    // Use this for initialization
    void Start () {
        speed = 60f;
        shouldRotate = true;

        // The pitch is 50 degrees in every branch. Branches are tested top to bottom, so only the
        // first match sets the yaw.
        if(Level_identifier.current_level == 41 ||
            Level_identifier.current_level == 52||
            Level_identifier.current_level == 49||
            Level_identifier.current_level == 48||
            Level_identifier.current_level == 46 ||
            Level_identifier.current_level == 2 ||
            Level_identifier.current_level == 30 ||
            Level_identifier.current_level == 29||
            Level_identifier.current_level == 20 ||
            Level_identifier.current_level == 3 ||
            Level_identifier.current_level == 5
            ){
            transform.rotation = Quaternion.Euler(50, -180, 0);
        }
        else if(Level_identifier.current_level == 11
            || Level_identifier.current_level == 37
            ){
            // A yaw of -270 degrees faces the same way as 90.
            transform.rotation = Quaternion.Euler(50, -270, 0);
        }
        else if(Level_identifier.current_level == 47 ||
            Level_identifier.current_level == 50||
            Level_identifier.current_level == 43||
            Level_identifier.current_level == 45||
            Level_identifier.current_level == 40 ||
            Level_identifier.current_level == 42 ||
            Level_identifier.current_level == 35 ||
            Level_identifier.current_level == 34||
            Level_identifier.current_level == 39 ||
            Level_identifier.current_level == 38 ||
            Level_identifier.current_level == 33 ||
            Level_identifier.current_level == 36 ||
            Level_identifier.current_level == 32 ||
            Level_identifier.current_level == 31 ||
            Level_identifier.current_level == 16 ||
            Level_identifier.current_level == 24 ||
            Level_identifier.current_level == 26 ||
            Level_identifier.current_level == 23 ||
            Level_identifier.current_level == 22 ||
            Level_identifier.current_level == 21
            )
        {
            transform.rotation = Quaternion.Euler(50, -90, 0);
        }
        else if(Level_identifier.current_level == 37
            || Level_identifier.current_level == 51
            ){
            transform.rotation = Quaternion.Euler(50, 90, 0);
        }
        else if(Level_identifier.current_level == 44
            ){
            // Levels 44 and 54 get their own yaws of -155.5 and -86.7 degrees instead of a right
            // angle.
            transform.rotation = Quaternion.Euler(50, -155.5f, 0);
        }
        else if(Level_identifier.current_level == 54
            ){
            transform.rotation = Quaternion.Euler(50, -86.7f, 0);
        }
        else{
            // Unlisted levels such as 1, 4 or 6 keep yaw 0.
            transform.rotation = Quaternion.Euler(50, 0, 0);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // RotateAround keeps the camera's distance to the car unchanged, so the orbit radius is
        // whatever the scene placement gave it. The -Vector3.up axis reverses the turning
        // direction compared with a rotation about up.
        if(shouldRotate)
        transform.RotateAround(car.transform.position, -Vector3.up, speed  * Time.deltaTime);
	}
}
