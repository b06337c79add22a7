/*
 * Shows the player's current mode in a HUD text: ПУСК while the aiming cross is active, otherwise
 * a label for HelicopterFlight.FlightMode 0, 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeIndic : MonoBehaviour {

	HelicopterFlight hflt;
	Text thetext;
	public GameObject AimingCross;

	// Use this for initialization
	void Start () {
		hflt = GameObject.Find ("Player").GetComponent(typeof(HelicopterFlight)) as HelicopterFlight;
		thetext = GetComponent(typeof(Text)) as Text;
	}
	
	// Update is called once per frame
	void Update () {
		// Any other FlightMode leaves the previous text in place.
		if (AimingCross.activeSelf) thetext.text="ПУСК";
		else switch (hflt.FlightMode) {
		case 0: thetext.text="МАРШРУТ";break;
		case 1: thetext.text="ЗОНА";break;
		case 2: thetext.text="АТАКА";break;
		}
	}
}
