/*
 * Slides a sight mark along a pitch scale at 1.5 units per degree of main camera pitch, clamping
 * it between x=5 and x=55 and turning it 90 degrees at either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class PitchScale : MonoBehaviour {

	GameObject Cam;
	public RawImage SightMark;

	// Use this for initialization
	void Start () {
		Cam = Camera.main.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// eulerAngles.x lies in 0..360, e.g. 20 degrees gives x=30, while a small upward pitch
		// reads near 350 and gives 525, which lands on the right clamp.
		float alpha = 1.5f*Cam.transform.rotation.eulerAngles.x;
		Vector3 pos = SightMark.transform.localPosition;
		pos.x = alpha;
		SightMark.transform.localPosition = pos;
		// The rotation is reset each frame, so the mark stands upright unless a clamp below turns
		// it.
		int	vertrot = 0;
		Quaternion q; 
		Vector3 eulerq;
		q = SightMark.transform.localRotation;
		eulerq = q.eulerAngles;
		eulerq.z = vertrot;
		q.eulerAngles = eulerq;
		SightMark.transform.localRotation = q;

		if (SightMark.transform.localPosition.x>=55) {
			int right = 55;
			pos = SightMark.transform.localPosition;
			pos.x = right;
			SightMark.transform.localPosition = pos;
			int upsidedown = 90;
			q = SightMark.transform.localRotation;
			eulerq = q.eulerAngles;
			eulerq.z = upsidedown;
			q.eulerAngles = eulerq;
			SightMark.transform.localRotation = q;
		}

		// This branch covers pitch from 0 to about 3.3 degrees, since 1.5*3.33 is 5.
		if (SightMark.transform.localPosition.x<=5) {
			int left = 5;
			pos = SightMark.transform.localPosition;
			pos.x = left;
			SightMark.transform.localPosition = pos;
			int upsidedown = -90;
			q = SightMark.transform.localRotation;
			eulerq = q.eulerAngles;
			eulerq.z = upsidedown;
			q.eulerAngles = eulerq;
			SightMark.transform.localRotation = q;
		}
	}
}
