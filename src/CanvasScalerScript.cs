/*
 * At start, sets the CanvasScaler scale to the smaller of height/480 and width/800. For example,
 * 1920×1080 gives 2.25.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class CanvasScalerScript : MonoBehaviour {

	public virtual void Start () {
		float k1 = Screen.height / 480f;
		float k2 = Screen.width / 800f;
		if (k2 < k1) k1 = k2 ;	
		CanvasScaler cs = GetComponent("CanvasScaler") as CanvasScaler;
		if (cs) cs.scaleFactor = k1;
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main() {
	}
}
