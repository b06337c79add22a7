/*
 * Shows a Unity Ads advertisement; its result callback then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityADScriptCS : MonoBehaviour {

	public void ShowAD () {
		Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
	}

	// Whatever the result, the menu follows.
	void HandleShowResult (ShowResult result) {
		Application.LoadLevel("MainMenu");
	}
}
