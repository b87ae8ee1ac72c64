using UnityEngine;

/// <summary>
/// The free camera. Dragging pans it over the ground plane unless it is bound.
/// </summary>
public class TouchCamera1 : MonoBehaviour {
	public bool BoundCam;
	void Update () {
		if (Input.GetMouseButton (0) && !BoundCam) {
			transform.position = transform.position + new Vector3 (Input.GetAxis ("Mouse X"), 0, Input.GetAxis ("Mouse Y"));
		}
	}
}
