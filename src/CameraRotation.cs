/*
 * Reads keyboard and touch input each frame to fire, zoom, switch waypoints and turn the main
 * camera. Keyboard axes and a touch-driven on-screen joystick are added into VirtualJoystick. The
 * sum is shown by moving JoystickPoint and applied as yaw and pitch, scaled by the CameraZoom
 * field of view, so a narrower view turns more slowly. Start has to run first, because it caches
 * the camera transform, the Player object and the CameraZoom on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class CameraRotation : MonoBehaviour {

	public CanvasScaler CanvasScaler;
	public Vector2 VirtualJoystick;
	/// <summary>
	/// Touch offset from the panel centre, clamped to 90 canvas units, so each axis stays within
	/// -1..1.
	/// </summary>
	private Vector2 touchJoystick = Vector2.zero;
	/// <summary>
	/// fingerId of the touch that owns the joystick; -1 means no touch owns it.
	/// </summary>
	private int JoystickTouchId = -1;
	public RawImage JoystickPanel;
	public RawImage JoystickPoint;
	private GameObject Player;
	private Transform Sight;
	private CameraZoom CamZoom;
	
	
	public WaypointSwitch WPSwitch;

	public virtual void Start ()
	{
		Sight = Camera.main.gameObject.transform;
		Player = GameObject.Find("Player");
		CamZoom = GetComponent(typeof(CameraZoom)) as CameraZoom;
	}
	
	/// <summary>
	/// Divides the pixel offset by the canvas scale factor to get canvas units, so the 90-unit
	/// radius covers the same part of the panel at any resolution.
	/// </summary>
	public virtual Vector2 GetRelativePos(Vector2 touchpos, Vector3 targetpos) {
		return (touchpos - new Vector2(targetpos.x, targetpos.y)) / CanvasScaler.scaleFactor;
	}

	public virtual void Update () {
		// Shoot is sent with DontRequireReceiver, so nothing fails if no component on Player
		// handles it.
		if (Input.GetButtonDown("Jump"))
			Player.SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
		if (Input.GetKeyDown(KeyCode.E))
			CamZoom.ZoomIn();
		if (Input.GetKeyDown(KeyCode.Q))
			CamZoom.ZoomOut();
		if (Input.GetKeyDown(KeyCode.PageUp))
			WPSwitch.Next();
		if (Input.GetKeyDown(KeyCode.PageDown))
			WPSwitch.Prev();
		for (int i = 0, Len = Input.touches.Length; i < Len; i++)
		{
			if (Input.touches[i].phase == TouchPhase.Began) {
				// A touch takes the joystick only if it begins within 90 canvas units of the panel
				// centre.
				if (GetRelativePos(Input.touches[i].position, JoystickPanel.transform.position).sqrMagnitude < 90*90)
					JoystickTouchId = Input.touches[i].fingerId;
			}
			if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled) {
				// Releasing the owning finger frees the joystick and recentres both the knob and
				// the touch offset.
				if (JoystickTouchId == Input.touches[i].fingerId) {
					JoystickTouchId = -1;
					int JoyPointXnew = 0;
					Vector3 temp2 = JoystickPoint.transform.localPosition;
					temp2.x = JoyPointXnew;
					JoystickPoint.transform.localPosition = temp2;
					int JoyPointYnew = 0;
					Vector3 temp3 = JoystickPoint.transform.localPosition;
					temp3.y = JoyPointYnew;
					JoystickPoint.transform.localPosition = temp3;
					touchJoystick.x = 0;
					touchJoystick.y = 0;
				}
			}
			if (Input.touches[i].phase == TouchPhase.Moved) {
				if (JoystickTouchId == Input.touches[i].fingerId) {
					Vector2 tmp = GetRelativePos(Input.touches[i].position, JoystickPanel.transform.position);
					// Clamps to the 90-unit circle: an offset of (180, 0) gives jlen 2, is halved
					// to (90, 0), and gives touchJoystick (1, 0).
					float jlen = tmp.magnitude / 90;
					if (jlen > 1) tmp /=jlen;
					touchJoystick.x = tmp.x / 90;
					touchJoystick.y = tmp.y / 90;
				}
			}
		}
		VirtualJoystick.x = Input.GetAxis("Horizontal");
		VirtualJoystick.y = Input.GetAxis("Vertical");
		
		VirtualJoystick += touchJoystick;
		float len = VirtualJoystick.magnitude/90;
		if (len>1) VirtualJoystick/=len;
		
		float JoyPointXmove = VirtualJoystick.x * 90;
		Vector3 temp0 = JoystickPoint.transform.localPosition;
		temp0.x = JoyPointXmove;
		JoystickPoint.transform.localPosition = temp0;
		float JoyPointYmove = VirtualJoystick.y * 90;
		Vector3 temp1 = JoystickPoint.transform.localPosition;
		temp1.y = JoyPointYmove;
		JoystickPoint.transform.localPosition = temp1;
		
		// At full deflection yaw changes at 0.6 × fov degrees per second, which is 12°/s at fov 20
		// and 3°/s at fov 5.
		float SightY = Sight.localEulerAngles.y + VirtualJoystick.x * 0.6f * CamZoom.fov * Time.deltaTime;
		Vector3 temp4 = Sight.localEulerAngles;
		temp4.y = SightY;
		Sight.localEulerAngles = temp4;
		float SightX = Sight.localEulerAngles.x - VirtualJoystick.y * 0.6f * CamZoom.fov * Time.deltaTime;
		Vector3 temp5 = Sight.localEulerAngles;
		temp5.x = SightX;
		Sight.localEulerAngles = temp5;
		// localEulerAngles reads back in the range 0..360, and these checks hold yaw between 200
		// and 340 degrees.
		if (Sight.localEulerAngles.y > 340) {
			int SightYNew = 340;
			Vector3 temp6 = Sight.localEulerAngles;
			temp6.y = SightYNew;
			Sight.localEulerAngles = temp6;
		}
		if (Sight.localEulerAngles.y < 200) {
			int SightYNew = 200;
			Vector3 temp7 = Sight.localEulerAngles;
			temp7.y = SightYNew;
			Sight.localEulerAngles = temp7;
		}

		// Pitch as read back is held between 2 and 40 degrees.
		if (Sight.localEulerAngles.x > 40) {
			int SightXNew = 40;
			Vector3 temp8 = Sight.localEulerAngles;
			temp8.x = SightXNew;
			Sight.localEulerAngles = temp8;
		}
		if (Sight.localEulerAngles.x < 2) {
			int SightXNew = 2;
			Vector3 temp9 = Sight.localEulerAngles;
			temp9.x = SightXNew;
			Sight.localEulerAngles = temp9;
		}
	}
	
	public virtual void Main() {
	}
}
