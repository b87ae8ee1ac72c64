/*
 * Points a level-complete camera at a yaw chosen from the current level number, then orbits it
 * around the car. Start reads current_level from the assigned Gamehandler only once, so that
 * reference and car must be set before the object starts, and a later level change does not re-aim
 * the camera. On each frame while shouldRotate is true, Update turns the camera about a vertical
 * axis through the car's position.
 */
using UnityEngine;

public class CameraRotationLevelComplete : MonoBehaviour {

    public GameObject car;

    private float speed;
    public Gamehandler Level_identifier;
    public bool shouldRotate;
    // Use this for initialization
    void Start () {
        speed = 60f;
        shouldRotate = true;

        // Every branch keeps a 50 degree downward pitch and changes only the yaw. Branches are
        // tested top to bottom and the first match wins, so level 17 gets yaw -180 and level 42
        // gets 73.
        if(Level_identifier.current_level == 17 ||
            Level_identifier.current_level == 54 ||
            Level_identifier.current_level == 49 ||
            Level_identifier.current_level == 48 ||
            Level_identifier.current_level == 46  ||
            Level_identifier.current_level == 40  ||
            Level_identifier.current_level == 30  ||
            Level_identifier.current_level == 16  ||
            Level_identifier.current_level == 2  ||
            Level_identifier.current_level == 3 ||
            Level_identifier.current_level == 6 ){
            
            transform.rotation = Quaternion.Euler(50, -180, 0);
        }
        else if(Level_identifier.current_level == 53 ||
            Level_identifier.current_level == 4 ||
            Level_identifier.current_level == 51 ||
            Level_identifier.current_level == 50  ||
            Level_identifier.current_level == 37  ||
            Level_identifier.current_level == 38  ||
            Level_identifier.current_level == 33  ||
            Level_identifier.current_level == 32  ||
            Level_identifier.current_level == 31 ||
            Level_identifier.current_level == 29 ||
            Level_identifier.current_level == 25 ||
            Level_identifier.current_level == 23 ||
            Level_identifier.current_level == 22 ||
            Level_identifier.current_level == 7  ||
            Level_identifier.current_level == 18  ||
            Level_identifier.current_level == 11 ||
            Level_identifier.current_level == 14
            )
        {
            transform.rotation = Quaternion.Euler(50, 90, 0);
        }
            else if(Level_identifier.current_level == 47 ||
            Level_identifier.current_level == 52 ||
            Level_identifier.current_level == 5 ||
            Level_identifier.current_level == 45 ||
            Level_identifier.current_level == 34 ||
            Level_identifier.current_level == 43  ||
            Level_identifier.current_level == 39  ||
            Level_identifier.current_level == 35  ||
            Level_identifier.current_level == 36  ||
            Level_identifier.current_level == 28 ||
            Level_identifier.current_level == 26 ||
            Level_identifier.current_level == 24 ||
            Level_identifier.current_level == 22 ||
            Level_identifier.current_level == 20 ||
            Level_identifier.current_level == 19 ||
            Level_identifier.current_level == 8  ||
            Level_identifier.current_level == 10  ||
            Level_identifier.current_level == 12
            )
        {
            transform.rotation = Quaternion.Euler(50, -90, 0);
        }
            else if(Level_identifier.current_level == 42
            )
        {
            transform.rotation = Quaternion.Euler(50, 73, 0);
        }
            else if(Level_identifier.current_level == 44
            )
        {
            transform.rotation = Quaternion.Euler(50, -37, 0);
        }
        else{
            // Any level not listed above keeps yaw 0. This includes 1, 9 and 13, and any number
            // outside the listed set.
            transform.rotation = Quaternion.Euler(50, 0, 0);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // RotateAround keeps the camera's distance to the car, which comes from its scene
        // placement. It turns the camera by 60 degrees per second scaled by frame time, so a full
        // orbit takes 6 seconds. Other code can set shouldRotate to false to freeze it.
        if(shouldRotate)
        transform.RotateAround(car.transform.position, -Vector3.up, speed  * Time.deltaTime);
	}
}
