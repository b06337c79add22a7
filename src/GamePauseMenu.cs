/*
 * Pausing hides MainCanvas, shows PausePanel and sets Time.timeScale to 0. Resuming reverses all
 * three, and Escape, Menu or Pause toggles between the two. BackToMenu sets timeScale back to 1
 * before loading the splash scene, so that scene does not start frozen.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GamePauseMenu : MonoBehaviour {

	public GameObject MainCanvas;
	public GameObject PausePanel;

	public virtual void ToggleMenu() 
	{
		// Whether MainCanvas is active decides which way the toggle goes.
		if (MainCanvas.activeSelf) {
			MainCanvas.SetActive(false);
			PausePanel.SetActive(true);
			Time.timeScale = 0f;
		} else {
			MainCanvas.SetActive(true);
			PausePanel.SetActive(false);
			Time.timeScale = 1f;
		}
	}

	public virtual void BackToMenu() 
	{
		PausePanel.SetActive(false);
		Time.timeScale = 1f;
		Application.LoadLevel("SplashSceneAD");
	}

	public virtual void BackToGame() 
	{
		MainCanvas.SetActive(true);
		PausePanel.SetActive(false);
		Time.timeScale = 1f;
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if ((Input.GetKeyDown(KeyCode.Escape)) || (Input.GetKeyDown(KeyCode.Menu)) || (Input.GetKeyDown(KeyCode.Pause)) )
			ToggleMenu();
	}
	
	public virtual void Main() {
	}
}
