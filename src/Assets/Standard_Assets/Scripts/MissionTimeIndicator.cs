/*
 * Shows the mission countdown as mm:ss and loads SplashSceneAD once time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTimeIndicator : MonoBehaviour {

	Text thetext;
	float missiontime;
	public GameObject highlight;

	// Use this for initialization
	void Start () {
		thetext = (Text)GetComponent(typeof(Text));
		// Mission length comes from PlayerPrefs, 60 seconds if none is stored.
		missiontime = PlayerPrefs.GetFloat("MissionTime", 60);
	}
	
	// Update is called once per frame
	void Update () {
		float remains = missiontime - Time.timeSinceLevelLoad;
		if (remains<=0) 
			Application.LoadLevel("SplashSceneAD");
		// For example, 125.7 s left shows 02:05.
		int seconds = (int) (remains % 60);
		int minutes = (int) (remains / 60);
		thetext.text = string.Format("{0:00}:{1:00}", minutes, seconds);

		// In the last five seconds the text is fully opaque and the optional highlight shows;
		// before that the text is at half alpha.
		if (remains<=5) {
			if (highlight) highlight.SetActive (true);
			thetext.color = new Color (thetext.color.r,thetext.color.g,thetext.color.b,	1);
		}
		else {
			if (highlight) highlight.SetActive (false);
			thetext.color = new Color (thetext.color.r,thetext.color.g,thetext.color.b,	0.5f);
		}
	}
}
