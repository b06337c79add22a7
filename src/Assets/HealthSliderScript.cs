using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HealthSliderScript : MonoBehaviour {

	OwnDamageScript Health;
	Slider theslider;
	
	// Use this for initialization
	public virtual void Start () {

		Health = GameObject.Find("Player").GetComponent(typeof(OwnDamageScript)) as OwnDamageScript;
		theslider = GetComponent(typeof(Slider)) as Slider;
		// Set once at start. Later changes to InitialHealth do not reach the slider.
		theslider.maxValue = Health.InitialHealth;		
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		theslider.value = Health.Health;
	}
}
