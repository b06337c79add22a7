/*
 * Pulses the attached Image's alpha. In each BlinkPeriod cycle it is fully opaque for the first
 * HighlightPeriod seconds and half transparent for the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class ButtonBlink : MonoBehaviour {

	public float BlinkPeriod = 2f;
	public float HighlightPeriod = 0.2f;
	private float Timer;
	
	public virtual void Start() {
	}

	public virtual void Update () {
		Timer += Time.deltaTime;
		// With the defaults Timer wraps every 2 seconds, so alpha is 1 for 0.2 s and 0.5 for 1.8
		// s.
		if (Timer > BlinkPeriod) Timer -= BlinkPeriod;
		Image theimage = GetComponent(typeof(Image)) as Image;
		if (Timer < HighlightPeriod)
			theimage.color = new Color (theimage.color.r,theimage.color.g,theimage.color.b,	1);
		else
			theimage.color = new Color (theimage.color.r,theimage.color.g,theimage.color.b,	0.5f);
	}

	public virtual void Main() {
	}
}
