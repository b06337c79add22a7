using UnityEngine;

public class ShellFlight : MonoBehaviour {

	public float V;
	public float Lifetime;
	
	// Use this for initialization
	void Start () {
		// The shell is removed after Lifetime seconds whether or not it hits anything.
		Destroy(gameObject, Lifetime);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along its own forward axis at V units per second.
		transform.Translate (0, 0, V*Time.deltaTime);
	}
}
