using UnityEngine;
using System;

[System.Serializable]
public class ButtonBlink : MonoBehaviour {

	public float BlinkPeriod = 2f;
	public float HighlightPeriod = 0.2f;
	private float Timer;
	
	public virtual void Start() {
	}

	public virtual void Main() {
	}
}
