/*
 * Fires a missile at the point where the main camera's forward ray hits layer 9 within MaxRange.
 * The missile spawns 500 units above that point with it as target, the camera plays its shot
 * effect, and an aiming cross marks the point for CrossLifetime seconds.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

	Transform sightLine;
	public GameObject originalmissile;
	public float MaxRange = 500;
	public GameObject ACross;
	float crosstime;
	public float CrossLifetime = 1;
	private CameraShootingEffect camEffect;
	/// <summary>
	/// Only colliders on layer 9 can be aimed at.
	/// </summary>
	int layerMask = 1 << 9;

	// Use this for initialization
	void Start () {
		sightLine = Camera.main.gameObject.transform;
		camEffect = Camera.main.gameObject.GetComponent(typeof(CameraShootingEffect)) as CameraShootingEffect;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts the cross down and hides it once the time runs out.
		if (crosstime>0) {
			crosstime -= Time.deltaTime;
			if (crosstime<=0) {
				ACross.gameObject.SetActive (false);
				crosstime = 0;
			}
		}
	}

	public void Shoot() {
		// While the cross is shown Shoot does nothing, so crosstime also serves as the reload
		// delay.
		if (crosstime>0) return;
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast (sightLine.position, sightLine.TransformDirection (Vector3.forward), out hit, MaxRange, layerMask)) {
			GameObject newmissile = Instantiate (originalmissile) as GameObject;
			newmissile.transform.position = Vector3.up*500+hit.point;
			MissileScript mscript = newmissile.GetComponent(typeof(MissileScript)) as MissileScript;
			if (mscript) mscript.target = hit.point;

			camEffect.Shoot ();
			ACross.SetActive(true);
			((AimingCross)ACross.GetComponent(typeof(AimingCross))).Target = hit.point;
			crosstime = CrossLifetime;
		}
	}
}
