using UnityEngine;
using PelderixAdSdk;

public class CameraController : MonoBehaviour {

    public GameObject Camera;

    private float horizontal_speed = 10f;
    private float vertical_speed = 10f;
    Vector3 movement;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the camera as the mouse is moved
        float movementHorizontal = horizontal_speed * Input.GetAxis("Mouse X");
        float movementVertical = vertical_speed * Input.GetAxis("Mouse Y");

        movement = new Vector3(movementHorizontal, movementVertical, 0);

        Camera.transform.position = Camera.transform.position + movement;
    }
}
