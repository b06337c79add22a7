/*
 * Tracks player health against enemy shells: each collision with an object whose name contains
 * Shell plays a sound, runs the camera hit effect and costs one point, and a hit at zero health
 * loads SplashSceneAD.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwnDamageScript : MonoBehaviour {

	public int InitialHealth = 100;
	public int Health = 100;

	public GameObject soundeffect;
	CameraShootingEffect camEffect;

	// Use this for initialization
	void Start () {
		Health = InitialHealth;
		camEffect = Camera.main.gameObject.GetComponent(typeof(CameraShootingEffect)) as CameraShootingEffect;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Die() {
		Application.LoadLevel("SplashSceneAD");
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.name.Contains("Shell")) {
			GameObject g = Instantiate (soundeffect) as GameObject;
			camEffect.Hit ();
			Destroy (g, 2.0f);
			// Death takes one hit beyond zero health, so from 100 the 101st hit calls Die.
			if (Health>0)
				Health-=1;
			else
				Die();
		}
	}
}
