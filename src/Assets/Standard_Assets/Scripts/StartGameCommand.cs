/*
 * Menu actions for the mission screen: showing or hiding the map, and starting the battle by
 * showing the wait image, saving the waypoint list and loading BattleScene.
 */
using UnityEngine;

public class StartGameCommand : MonoBehaviour {

	public GameObject BGImage;
	public GameObject WaitImage;
	public GameObject MapImage;
	public WaypointsListEdit WaypointsList;

	public void LoadBattleScene() {
		BGImage.SetActive (false);
		MapImage.SetActive (false);
		WaitImage.SetActive (true);
		WaypointsList.Save ();
		Application.LoadLevel ("BattleScene");
	}

	public void ShowMap() {
		MapImage.SetActive (true);
		WaitImage.SetActive (false);
	}

	public void HideMap() {
		MapImage.SetActive (false);
		WaitImage.SetActive (false);
	}
	
	// Use this for initialization
	void Start () {
		// Unassigned references fall back to scene objects found by name, while the waypoint list
		// is always taken from the map image, replacing any assigned value.
		if (!BGImage) BGImage = GameObject.Find ("BackgroundImage");
		BGImage.SetActive (true);
		if (!WaitImage) WaitImage = GameObject.Find ("WaitIconImage");
		WaitImage.SetActive (false);
		if (!MapImage) MapImage = GameObject.Find ("MapImage");
		WaypointsList = (WaypointsListEdit)MapImage.GetComponent(typeof(WaypointsListEdit));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
