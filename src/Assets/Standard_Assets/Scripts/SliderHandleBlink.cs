/*
 * Shows the slider's handle for ShowPeriod seconds each time ShowHandle is called, then hides it;
 * a new call restarts the full period.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderHandleBlink : MonoBehaviour {

	GameObject Handle;
	public float ShowPeriod=1;
	float ShowTimer;

	// Use this for initialization
	void Start () {
		Handle = ((Slider)GetComponent(typeof(Slider))).handleRect.gameObject;
	}

	public void ShowHandle () {
		Handle.SetActive (true);
		ShowTimer = ShowPeriod;
	}
	
	// Update is called once per frame
	void Update () {
		if (ShowTimer>0) {
			ShowTimer -= Time.deltaTime;
			if (ShowTimer<=0) {
				ShowTimer = 0;
				Handle.SetActive(false);
			}
		}
	}
}
