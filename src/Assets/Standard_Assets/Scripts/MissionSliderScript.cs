using UnityEngine;
using UnityEngine.UI;

public class MissionSliderScript : MonoBehaviour {

	MissionScript Mission;
	Slider theslider;

	// Use this for initialization
	void Start () {
		// Requires an object named "Mission" that carries a MissionScript.
		Mission = GameObject.Find ("Mission").GetComponent(typeof(MissionScript)) as MissionScript;
		theslider = GetComponent(typeof(Slider)) as Slider;
	}
	
	// Update is called once per frame
	void Update () {
		theslider.maxValue = Mission.MaxScore;
		// The slider shows the score still available: full at start, empty when everything is
		// destroyed.
		theslider.value = Mission.MaxScore-Mission.TotalScore;
	}
}
