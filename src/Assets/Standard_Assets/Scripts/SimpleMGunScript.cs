/*
 * Turns a gun toward the object named Player while it is within VisibilityRange and fires copies
 * of originalmsl from initialpoint at random intervals. A flash shows on frames that follow a
 * frame spent tracking the target.
 */
using UnityEngine;

public class SimpleMGunScript : MonoBehaviour {

	public GameObject Target;
	public GameObject originalmsl;
	public Transform initialpoint;
	float launchingTimer;
	public float LaunchingPeriod = 1;
	float thePeriod = 1;
	public float VisibilityRange = 300;
	public GameObject flash;
	public bool shooting;

	// Use this for initialization
	void Start () {
		Target = GameObject.Find ("Player");
		// Each interval is LaunchingPeriod scaled by a random 0.3..1.5, so 0.3 to 1.5 s with the
		// default of 1.
		thePeriod = LaunchingPeriod*Random.Range(0.3f, 1.5f);
	}

	public void LaunchShell() {
		// The timer only advances on frames spent tracking, so time out of range does not count
		// toward the next shot.
		launchingTimer += Time.deltaTime;
		if (launchingTimer>=thePeriod) {
			thePeriod = LaunchingPeriod*Random.Range(0.3f, 1.5f);
			launchingTimer = 0;
			GameObject shell = Instantiate(originalmsl) as GameObject;
			shell.transform.position = initialpoint.position;
			shell.transform.rotation = initialpoint.rotation;
			shell.SetActive(true);
		}
	}
	// Update is called once per frame
	void Update () {
		// The flash reflects the previous frame's flag, which is then cleared and set again only
		// if the target is in range.
		if (shooting) flash.SetActive (true); else flash.SetActive (false);
		shooting = false;
		if (!Target) return;
		float dist2 = (transform.position-Target.transform.position).sqrMagnitude;
		if (dist2>=VisibilityRange*VisibilityRange) return;
		Quaternion TargetRotation = Quaternion.LookRotation(Target.transform.position-transform.position);
		// The weight 1/(1+20*dt) keeps most of the current rotation, about 0.75 at 60 fps, so the
		// gun eases toward the target.
		transform.rotation = Quaternion.Slerp(TargetRotation, transform.rotation, 1/(1+20*Time.deltaTime));
		shooting = true;
		LaunchShell ();
	}
}
