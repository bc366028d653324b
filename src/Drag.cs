using UnityEngine;

/// <summary>
/// On the bow's string. While the left button is held, Distan is the vector from the pointer back to where it was
/// pressed, in screen heights, and distanDrag its length; both hold after the release, when controlbow1 shoots.
/// </summary>
public class Drag : MonoBehaviour {
	public static Vector3 Distan;
	public static float distanDrag;
	private Vector3 startMouse;
	private Vector3 startPos;

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			startMouse = Input.mousePosition;
			startPos = transform.position;
		}
		if (Input.GetMouseButton (0)) {
			Distan = (startMouse - Input.mousePosition) / Screen.height;
			distanDrag = Distan.magnitude;
			// The string is pulled back against the shot, so the bow turns toward it.
			transform.position = startPos - Distan;
		}
		if (Input.GetMouseButtonUp (0)) {
			transform.position = startPos;
		}
	}
}
