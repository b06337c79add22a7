/*
 * Quits the application when ExitGame is called.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ExitCommand : MonoBehaviour {

	public virtual void ExitGame() 
	{
		Application.Quit();
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main() {
	}
}
