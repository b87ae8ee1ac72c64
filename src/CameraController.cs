using UnityEngine;
using GssAdSdk;

public class CameraController : MonoBehaviour {

    public GameObject Camera;

    private float horizontal_speed = 10f;
    private float Vertical_speed = 10f;
    Vector3 temp;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the camera as the mouse is moved
        float movementHorizontal = horizontal_speed * Input.GetAxis("Mouse X");
        float movementVertical = Vertical_speed * Input.GetAxis("Mouse Y");

        // Subtracting the current x and y means the sum sets them to this frame's scaled mouse
        // delta rather than adding to it. For example, Mouse X of 0.5 gives x = 5. z is kept.
        temp = new Vector3(movementHorizontal - Camera.transform.position.x, movementVertical - Camera.transform.position.y, 0);

        Camera.transform.position = Camera.transform.position + temp;
    }
}
