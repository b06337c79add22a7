using UnityEngine;
using UnityEngine.UI;

public class RHeightIndic : MonoBehaviour {

	HelicopterFlight hflt;
	Text thetext;

	// Use this for initialization
	void Start () {
		hflt = GameObject.Find ("Player").GetComponent(typeof(HelicopterFlight)) as HelicopterFlight;
		thetext = GetComponent(typeof(Text)) as Text;
	}
	
	// Update is called once per frame
	void Update () {
		// Metres are converted to feet (× 3.281) and truncated to 5-foot steps, e.g. 30 m gives
		// 98.4, shown as 095.
		int radio = (int) (hflt.HRadio*3.281f/5);
		thetext.text = (radio*5).ToString("000")+"Р";
	}
}
