/*
 * SetZoom places four corner images at ZoomInSize × val along their own diagonals. The left images
 * get negative x and the bottom images get negative y, so the corners form a square that widens as
 * val grows. With val 1 the top-left image sits at (−32, 32), and with val 4 at (−128, 128). Only
 * x and y of each localPosition change, and z is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class HUDZoomIndication : MonoBehaviour {

	public RawImage LT;
	public RawImage RT;
	public RawImage LB;
	public RawImage RB;
	
	/// <summary>
	/// Distance each corner moves per zoom level, in local units.
	/// </summary>
	private float ZoomInSize = 32;
	
	public virtual void SetZoom(int val){
		
		float LTXnew = -ZoomInSize * val;
		Vector3 temp0 = LT.transform.localPosition;
		temp0.x = LTXnew;
		LT.transform.localPosition = temp0;
		float LTYnew = ZoomInSize * val;
		Vector3 temp1 = LT.transform.localPosition;
		temp1.y = LTYnew;
		LT.transform.localPosition = temp1;
		
		float RTXnew = ZoomInSize * val;
		Vector3 temp2 = RT.transform.localPosition;
		temp2.x = RTXnew;
		RT.transform.localPosition = temp2;
		float RTYnew = ZoomInSize * val;
		Vector3 temp3 = RT.transform.localPosition;
		temp3.y = RTYnew;
		RT.transform.localPosition = temp3;	
		
		float LBXnew = -ZoomInSize * val;
		Vector3 temp4 = LB.transform.localPosition;
		temp4.x = LBXnew;
		LB.transform.localPosition = temp4;
		float LBYnew = -ZoomInSize * val;
		Vector3 temp5 = LB.transform.localPosition;
		temp5.y = LBYnew;
		LB.transform.localPosition = temp5;		
		
		float RBXnew = ZoomInSize * val;
		Vector3 temp6 = RB.transform.localPosition;
		temp6.x = RBXnew;
		RB.transform.localPosition = temp6;
		float RBYnew = -ZoomInSize * val;
		Vector3 temp7 = RB.transform.localPosition;
		temp7.y = RBYnew;
		RB.transform.localPosition = temp7;		
		
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main() {
	}
}
