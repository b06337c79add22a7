/*
 * Plays a camp's destruction in stages. Die shows the death object. Update then hides the alive
 * model after dyingHideAlive seconds, shows the dead model after dyingShowDead seconds, and clears
 * dying. Reset restores the alive model, undoes the kinematic rigidbody and disabled colliders
 * that a missile hit leaves, and clears Destroyable.Dead so that a later hit reports kills again.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CampDestruction : MonoBehaviour {

	public GameObject alive;
	public GameObject dead;
	public GameObject death;
		
	public bool dying = false;
	public float dyingTime = 0;
	
	public float dyingHideAlive = 0.1f;
	public float dyingShowDead = 0.5f;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		if (dying) {
			dyingTime += Time.deltaTime;
			if (dyingTime > dyingHideAlive)
				if (alive.activeSelf) alive.SetActive(false);
			if (dyingTime > dyingShowDead)
				if (dead.activeSelf == false) {
					dead.SetActive(true);
					dying = false;
				}
		}
	}
	
	public virtual void Die() {
		dying = true;
		death.SetActive(true);
	}

	public virtual void Reset() {
		dying = false;
		dyingTime = 0;
		death.SetActive(false);
		dead.SetActive(false);
		alive.SetActive(true);
		GetComponent<Rigidbody>().isKinematic = false;
		Collider[] colliders = GetComponents<Collider>();
		for (int i = 0; i < colliders.Length; i++) colliders[i].enabled = true;
		((Destroyable) GetComponent(typeof (Destroyable))).Dead = false;
	}
	
	public virtual void Main() {
	}
}
