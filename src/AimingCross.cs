/*
 * Each frame, projects the world point Target through the main camera and moves the attached
 * RawImage to that screen position, with z set to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class AimingCross : MonoBehaviour {

	public Vector3 Target;

	public virtual void Start () {
	}
	
	public virtual void Update () {
		Vector3 ScreenPos = Camera.main.WorldToScreenPoint(Target);
		((RawImage) GetComponent(typeof (RawImage))).rectTransform.position = new Vector3(ScreenPos.x, ScreenPos.y, 0);	
	}
	
	public virtual void Main() {
	}
}
