using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class HUDZoomIndication : MonoBehaviour {

	public RawImage LT;
	public RawImage RT;
	public RawImage LB;
	public RawImage RB;
	
	private float ZoomInSize = 32;
	
	public virtual void SetZoom(int val){
		
		float LTXnew = -ZoomInSize * (float) val;
		Vector3 temp0 = LT.transform.localPosition;
		float LTX = temp0.x = LTXnew;
		Vector3 screenpos0 = LT.transform.localPosition = temp0;
		float LTYnew = ZoomInSize *  (float) val;
		Vector3 temp1 = LT.transform.localPosition;
		float LTY = temp1.y = LTYnew;
		Vector3 screenpos1 = LT.transform.localPosition = temp1;
		
		float RTXnew = ZoomInSize * (float) val;
		Vector3 temp2 = RT.transform.localPosition;
		float RTX = temp2.x = RTXnew;
		Vector3 screenpos2 = RT.transform.localPosition = temp2;
		float RTYnew = ZoomInSize * (float) val;
		Vector3 temp3 = RT.transform.localPosition;
		float RTY = temp3.y = RTYnew;
		Vector3 screenpos3 = RT.transform.localPosition = temp3;	
		
		float LBXnew = -ZoomInSize * (float) val;
		Vector3 temp4 = LB.transform.localPosition;
		float LBX = temp4.x = LBXnew;
		Vector3 screenpos4 = LB.transform.localPosition = temp4;
		float LBYnew = -ZoomInSize * (float) val;
		Vector3 temp5 = LB.transform.localPosition;
		float LBY = temp5.y = LBYnew;
		Vector3 screenpos5 = LB.transform.localPosition = temp5;		
		
		float RBXnew = ZoomInSize * (float) val;
		Vector3 temp6 = RB.transform.localPosition;
		float RBX = temp6.x = RBXnew;
		Vector3 screenpos6 = RB.transform.localPosition = temp6;
		float RBYnew = -ZoomInSize * (float) val;
		Vector3 temp7 = RB.transform.localPosition;
		float RBY = temp7.y = RBYnew;
		Vector3 screenpos7 = RB.transform.localPosition = temp7;		
		
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main() {
	}
}
