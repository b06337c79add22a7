/*
 * At start, adds this object's soldier, camp, truck and gas truck counts to the Mission object. It
 * reacts to a collision with any object whose name contains "missile". It freezes the rigidbody,
 * disables the colliders, sends Die to its own components and reports those counts to Mission as
 * killed. The Dead flag limits reporting to once per life.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Destroyable : MonoBehaviour {

	public int SoldiersCount;
	public int CampsCount;
	public int TrucksCount;
	public int GasTrucksCount;
	
	private MissionScript Mission;
		
	public bool Dead = false;
	
	public virtual void Start () {
		Mission = GameObject.Find("Mission").GetComponent(typeof (MissionScript)) as MissionScript;
		
		for (int i=0; i<SoldiersCount; i++) Mission.AddSoldier();
		
		for (int i=0; i<CampsCount; i++) Mission.AddCamp();

		for (int i=0; i<TrucksCount; i++) Mission.AddTruck();

		for (int i=0; i<GasTrucksCount; i++) Mission.AddGasTruck();
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnCollisionEnter(Collision col) {
		if (col.gameObject.name.Contains("missile")) {
			GetComponent<Rigidbody>().isKinematic = true;
			Collider[] colliders = GetComponents<Collider>();
			for (int i = 0; i < colliders.Length; i++) colliders[i].enabled = false;

			gameObject.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			// Later missile hits still send Die again but add no more kills.
			if (!Dead) {
				for (int i=0; i<SoldiersCount; i++) Mission.KillSoldier();
			
				for (int i=0; i<CampsCount; i++) Mission.KillCamp();

				for (int i=0; i<TrucksCount; i++) Mission.KillTruck();

				for (int i=0; i<GasTrucksCount; i++) Mission.KillGasTruck();
			}
			
			Dead = true;
		}
	}
	
	public virtual void Main() {
	}
}
