/*
 * Moves an enemy tied to Anchor: in mode 0 it walks back to the anchor, and in mode 1 it chases
 * the Player. ModeSwitch runs after each move and starts a chase only when the enemy is within
 * RMax−RMin of the anchor and the player is within VisibilityRange. The chase stops when the enemy
 * goes beyond RMax+RMin or the player leaves VisibilityRange. The gap between the two radii keeps
 * the mode from flipping at the edge. All movement stops once Destroyable reports Dead.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ChaineddogScript : MonoBehaviour {

	private Destroyable Destr;

	public Transform Anchor;
	
	public float RMax = 100;
	public float RMin = 5;
	public float VisibilityRange = 300;
	public float V = 5;
	
	private GameObject Target;
	
	public int Mode = 0;

	public virtual void Start ()
	{
		Target = GameObject.Find("Player");
		Destr = (Destroyable) GetComponent(typeof (Destroyable));
	}
	
	public  virtual void GoToAnchor() {
		Vector3 vectorToAnchor = Anchor.transform.position -  transform.position;
		// Stops moving once within RMin of the anchor.
		if (vectorToAnchor.sqrMagnitude <= RMin*RMin) return;
		// Heading in degrees measured from +z; 57.3 is close to 180/π.
		float angle = Mathf.Atan2(vectorToAnchor.x, vectorToAnchor.z) * 57.3f;
		// Keeps 1/(1+0.5·dt) of the current heading each frame, so the enemy turns gradually while
		// it moves forward at V units per second.
		float newdir = Mathf.LerpAngle(angle, transform.eulerAngles.y, 1 / (1 + 0.5f * Time.deltaTime));
		Vector3 temp = transform.eulerAngles;
		temp.y = newdir;
		transform.eulerAngles = temp;
		transform.Translate(0, 0, V * Time.deltaTime);
	}

	public virtual void GoToTarget() {
		Vector3 vectorToTarget = Target.transform.position -  transform.position;
		if (vectorToTarget.sqrMagnitude <= RMin*RMin) return;
		float angle = Mathf.Atan2(vectorToTarget.x, vectorToTarget.z) * 57.3f;
		float newdir = Mathf.LerpAngle(angle, transform.eulerAngles.y, 1 / (1 + 0.5f * Time.deltaTime));
		Vector3 temp = transform.eulerAngles;
		temp.y = newdir;
		transform.eulerAngles = temp;
		transform.Translate(0, 0, V * Time.deltaTime);
	}
	
	public virtual void ModeSwitch() {
		Vector3 vectorToTarget = Anchor.transform.position -  transform.position;
		
		if (Mode == 1 && vectorToTarget.sqrMagnitude > (RMax + RMin)*(RMax + RMin))
			Mode = 0;
		else {
			// While walking home, the chase check is skipped until the enemy is back within
			// RMax−RMin of the anchor.
			if (Mode == 0 && vectorToTarget.sqrMagnitude > (RMax - RMin)*(RMax - RMin)) return;
			Mode = 0;
			vectorToTarget = transform.position -  Target.transform.position;
			if (vectorToTarget.sqrMagnitude >= VisibilityRange*VisibilityRange) return;
			Mode = 1;
		}
	}
	
	public virtual void Update () {
		if (!Target) return;
		if (!Anchor) return;
		if (Destr.Dead) return;
		if (Mode == 0) GoToAnchor(); else
		if (Mode == 1) GoToTarget();
		ModeSwitch();
	}
	
	/// <summary>
	/// When the object is selected in the editor, draws the anchor, a 16-segment circle of radius
	/// RMax around it and a translucent sphere of the same radius.
	/// </summary>
	public virtual void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(Anchor.transform.position, 1);		
		Vector3 Prev = Vector3.forward * RMax;
		Vector3 Cur = new Vector3();
		for (int i=1; i<=16; i++) {
			Cur = Prev;
			Prev = new Vector3(Mathf.Sin(Mathf.PI * i / 8), 0, Mathf.Cos(Mathf.PI * i / 8)) * RMax;
			Gizmos.DrawLine(Anchor.transform.position + Cur, Anchor.transform.position + Prev);
		}
		
		Gizmos.color = new Color(1, 0, 0, 0.1f);
		Gizmos.DrawSphere(Anchor.transform.position, RMax);
	}
	
	public virtual void Main() {
	}
}
