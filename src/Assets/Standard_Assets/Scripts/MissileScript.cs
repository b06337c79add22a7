/*
 * Flies a missile straight from its spawn point to target at speed V, then lets it keep falling; a
 * collision with anything whose name lacks Shell makes it spawn ground remains and an explosion
 * effect and destroy itself.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {

	public GameObject originalgexpl;
	public GameObject originalremains;
	public Vector3 target;
	public float V = 100;
	private Vector3 startingpoint;
	private float dist0;
	private float time0;
	private float dist;
	private float timer;
	private bool Expired;

	// Use this for initialization
	void Start () {
		dist0 = (transform.position-target).magnitude;
		dist = dist0;
		// Flight time is fixed at start as distance over V, e.g. 500 units at V=100 gives 5 s.
		time0 = dist0 / V;
		timer = time0;
		startingpoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (timer<0) {
			timer = 0;
			Expired = true;
		}
		// The lerp ratio timer/time0 runs from 1 at the start point to 0 at target; once the timer
		// runs out the missile drops at 50 units per second.
		if (Expired) 
			transform.Translate (0, -50*Time.deltaTime, 0);
		else
			transform.position = Vector3.Lerp (target, startingpoint, timer/time0);
	}

	public void Explode() {
		V = 0;
		GetComponent<Rigidbody>().isKinematic = true;
		if (originalremains) {
			RaycastHit hit = new RaycastHit();
			// Casts upward from 200 units below over 250 units to find the ground under the
			// missile, so remains appear only when a surface lies in that span.
			if (Physics.Raycast (transform.position - Vector3.up*200, Vector3.up, out hit, 250)) {
				GameObject remains = Instantiate (originalremains) as GameObject;
				remains.transform.position = hit.point + Vector3.up*0.5f;
				Quaternion remainsrot = remains.transform.rotation;
				remainsrot.eulerAngles = new Vector3(-90, 0, 0);
				remains.transform.rotation = remainsrot;
				Destroy (remains, 30);
			}
		}
		if (originalgexpl) {
			GameObject gexp = Instantiate (originalgexpl) as GameObject;
			gexp.transform.position = transform.position;
			Quaternion gexprot = gexp.transform.rotation;
			gexprot.eulerAngles = new Vector3(-90, 0, 0);
			gexp.transform.rotation = gexprot;
			Destroy (gexp, 25);
		}
		Destroy (gameObject);
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.name.Contains("Shell"))
			return;
		Explode ();
	}
}
