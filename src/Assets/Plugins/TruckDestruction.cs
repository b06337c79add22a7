/*
 * Plays a timed death sequence for a truck. Die starts the effect, then Update hides the live gun
 * and body after dyingHideAlive seconds and shows the wreck after dyingShowDead seconds. Reset
 * restores the live state, physics, colliders and the Destroyable flag so the truck can be reused.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class TruckDestruction : MonoBehaviour
{
	public GameObject gun;
	public GameObject truck;
	public GameObject dead;
	public GameObject death;
	
	public bool dying=false;
	public float dyingTime=0;
	public float dyingHideAlive=0.1f;
	public float dyingShowDead=0.5f;
	
	
	
	public virtual void Start()
	{
	}
	
	
	public virtual void Update()
	{
		if (dying) {
			dyingTime+=Time.deltaTime;
			if (dyingTime > dyingHideAlive) { // hide alive elements
				if (truck.activeSelf ) {
					gun.SetActive(false);
					truck.SetActive(false);
				}
			}
			if (dyingTime > dyingShowDead) {
				if (!dead.activeSelf) {
					dead.SetActive(true);
					dying=false;
				}
			}
		}
	}
	
	public virtual void Die()
	{
		dying=true;
		death.SetActive(true);
	}
	
	public virtual void Reset()
	{
		dying=false;
		// Die does not clear the timer, so this reset is what lets the next death sequence start
		// from zero.
		dyingTime=0;
		death.SetActive(false);
		dead.SetActive(false);
		gun.SetActive(true);
		truck.SetActive(true);

		GetComponent<Rigidbody>().isKinematic=false;
		foreach (Collider item in GetComponents<Collider>()) item.enabled=true;
		(GetComponent(typeof(Destroyable)) as Destroyable).Dead=false;
	}
}
