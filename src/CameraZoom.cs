/*
 * Steps a target field of view between 20 and 5 in steps of 5, shows the matching zoom level on
 * the HUD and the label, and each frame eases the Camera's field of view toward it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class CameraZoom : MonoBehaviour {

	public int fov = 20;
	public HUDZoomIndication HUD;
	public Text ZoomLabel;

	public virtual void ZoomIn() {
		if (fov > 5) fov -= 5;
		// The level runs from 1 to 4: fov 20 gives 1 and fov 5 gives 4.
		int val = (25 - fov) / 5;
		HUD.SetZoom(val);
		ZoomLabel.text = "x" + val.ToString();
	}
	
	public virtual void ZoomOut() {
		if (fov < 20) fov += 5;	
		int val = (25 - fov) / 5;
		HUD.SetZoom(val);
		ZoomLabel.text = "x" + val.ToString();
	}
	
	public virtual void Start ()
	{
	}
	
	/// <summary>
	/// Keeps 1/(1+10·dt) of the current value each frame, so the field of view approaches fov
	/// smoothly.
	/// </summary>
	public virtual void Update () {
		((Camera)GetComponent(typeof (Camera))).fieldOfView = 
		Mathf.Lerp (fov, ((Camera)GetComponent(typeof (Camera))).fieldOfView, 1 / (1 + 10 * Time.deltaTime));			
	}
	
	public virtual void Main() {
	}
}
