/*
 * Flies a helicopter toward one waypoint of TargetPoints by setting its Euler angles and
 * translating its transform each frame. Update clamps CurrentPoint, shows or hides waypoint
 * objects by distance, and then calls GoToPoint. GoToPoint smooths a heading toward the point and
 * switches to a slower circling approach when close. It adjusts climb and speed from two raycasts.
 * FlightMode is 0 en route and 1 when circling. It becomes 2 when circling with the waypoint
 * direction within 20 degrees of 90.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HelicopterFlight : MonoBehaviour {

	public Transform[] TargetPoints;
	public int CurrentPoint;
	public float Radius = 300;
	public float Vattack = 20f;
	public float Vroute = 40;
	public float  V; //forward velocity
	public float H = 100;
	public float WaypointDistance;
	public float WaypointDirection;
	public int FlightMode;

    public virtual void Start() {
    }

    public float HRadio; //height above ground;

    float targetdir; //derived from heading control;

	float hdggiven;
	float v_y; //vertical velocity;
	float hgiven;
	float vgiven; //desired horisontal velocity;
	
    public virtual void WaypointsSwitch() {

		if (TargetPoints == null) return;
		
		for (int i=0; i<TargetPoints.Length; i++){
			float relsqrdist = (transform.position - TargetPoints[i].position).sqrMagnitude;
			// Squared distances avoid a square root: 1440000 is 1200 squared and 810000 is 900
			// squared. Between 900 and 1200 units a waypoint keeps its current state, so it does
			// not toggle back and forth at a single threshold.
			if (relsqrdist > 1440000 && TargetPoints[i].gameObject.activeSelf ) TargetPoints[i].gameObject.SetActive(false);
			else if (relsqrdist < 810000 && !TargetPoints[i].gameObject.activeSelf ) TargetPoints[i].gameObject.SetActive (true);
			}

		}

    public virtual void GoToPoint(Vector3 p) {

		Vector3 relpos = p - transform.position;
		WaypointDistance= relpos.magnitude;
		// The bearing comes from atan2(x, z), converted to degrees by 57.3. The weight 1/(1+20·dt)
		// favours the old targetdir. At dt 0.02 the weight is 0.714, so about 29% of the new
		// bearing is taken each frame.
		targetdir = Mathf.LerpAngle(Mathf.Atan2(relpos.x, relpos.z)*57.3f,targetdir,1/(1+20*Time.deltaTime));
		
		hgiven = H;		
		vgiven = Vroute;
		hdggiven = targetdir;
		
		WaypointDirection = transform.eulerAngles.y - hdggiven;
		if (WaypointDirection > 180) WaypointDirection-=360;
		if (WaypointDirection < -180) WaypointDirection+= 360;

		FlightMode = 0;


		if (WaypointDistance < Radius*2)//circle mode
		{
			// The heading offset is 180 − 90·d/R. At 2R it is 0 (head straight in), at R it is 90
			// (tangent), and at 0 it is 180 (turn away).
			hdggiven+=180- 90*WaypointDistance/Radius;
			hgiven = p.y;		
			vgiven = Vattack;
			FlightMode=1;
		}

		

		float hdgerr = transform.eulerAngles.y - hdggiven;
		if (hdgerr > 180) hdgerr-=360;
		if (hdgerr < -180) hdgerr+= 360;

		// Limiting the error to 10 degrees caps the bank target below at 1 degree.
		if (hdgerr > 10) hdgerr=10;
		if (hdgerr < -10) hdgerr=-10;

		if (FlightMode ==1 && Mathf.Abs(90-WaypointDirection)<20) FlightMode = 2;

		//bank controll
		float newbank = Mathf.LerpAngle(hdgerr*0.1f, transform.eulerAngles.z, 1/(1+0.2f*Time.deltaTime));
		Vector3 bankeuler = transform.eulerAngles;
		bankeuler.z = newbank;
		transform.eulerAngles = bankeuler;

		//Bearing controll
		float newbearing = Mathf.LerpAngle(hdggiven, transform.eulerAngles.y , 1/(1+0.08f*Time.deltaTime));
		Vector3 bearingeuler = transform.eulerAngles;
		bearingeuler.y = newbearing;
		transform.eulerAngles = bearingeuler;
		Vector3 pitcheuler = transform.eulerAngles;
		pitcheuler.x = 0;
		transform.eulerAngles = pitcheuler;

		//nosing controll
		v_y = 0.05f*(hgiven - transform.position.y);
		if(v_y>5) v_y = 5;
		if(v_y<-2) v_y = -2;

		
		RaycastHit hit = new RaycastHit ();
		// This ray starts 2 units below the craft and points forward and slightly down, with a
		// range of 200. A hit at distance d adds (200−d)·0.1 climb after the clamp and scales
		// speed by d/200. At d = 100, speed halves and climb rises by 10.
		if (Physics.Raycast (transform.position+Vector3.down*2, transform.TransformDirection(Vector3.forward + 0.1f*Vector3.down), out hit, 200)) {
		v_y += (200-hit.distance)*0.1f;
		vgiven*=hit.distance*0.005f;
		}
		// HRadio keeps its last value when no ground is found within 200 units below.
		if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.down), out hit, 200)) HRadio = hit.distance;

		V = Mathf.LerpAngle(vgiven, V, 1/(1+0.3f*Time.deltaTime));

		transform.Translate(0,v_y*Time.deltaTime,V*Time.deltaTime);
		
		
		}

    public virtual void SetStartingPoint(int index)
    {
		
		// Spawns 800 units toward -Z and 50 units above the chosen waypoint. The index must be
		// valid for TargetPoints.
		transform.position = TargetPoints[index].position+800*Vector3.back+50*Vector3.up;
		CurrentPoint = index;		
	}

	// Update is called once per frame
	public virtual void Update () {	

		if (TargetPoints == null) return;
		
		// This clamp assumes TargetPoints has at least one element.
		if (CurrentPoint >= TargetPoints.Length) CurrentPoint = TargetPoints.Length - 1;

		WaypointsSwitch ();
		//head towards target point
		GoToPoint(TargetPoints[CurrentPoint].position);				
	}
}
