/*
 * Runs two short camera effects. Shoot starts a blur that fades linearly from MaxSize to zero over
 * Period. Hit jolts the camera with a small random rotation, eases it back toward the rotation it
 * had before the jolt over PeriodNoise, and then snaps it to that rotation. The blur is skipped
 * when no BlurOptimized component is found.
 */
using UnityEngine;

[System.Serializable]
public class CameraShootingEffect : MonoBehaviour {

	private UnityStandardAssets.ImageEffects.BlurOptimized blurEffect;
	
	private float timer = 0;
	private float timerNoise = 0;
	
	public float Period = 0.5f;
	public float PeriodNoise = 0.1f;
	
	public float MaxSize = 5;
	
	private bool shoot = false;
	private bool hit = false;
	
	private Quaternion initialRotation;
	
	public virtual void Start ()
	{
		blurEffect = GetComponent(typeof (UnityStandardAssets.ImageEffects.BlurOptimized)) as UnityStandardAssets.ImageEffects.BlurOptimized;
	}
	
	public virtual void Shoot() {
		timer = Period;
		shoot = true;
	}
	
	public virtual void Hit() {
		timerNoise = PeriodNoise;
		// Saved before the jolt so that Update can restore this rotation exactly when timerNoise
		// runs out.
		initialRotation = transform.localRotation;
		transform.Rotate (new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.3f, 0.3f), Random.Range(-0.2f, 0.2f)));
		hit = true;
	}

	public virtual void Update () {
	
		if (timer>0) {
			timer-=Time.deltaTime;
			if (timer<0) {
				shoot = false;
				if (blurEffect) blurEffect.blurSize = 0;
				timer = 0;
			}
			// Blur size is MaxSize × timer / Period, so with the defaults it is 2.5 halfway
			// through.
			if (shoot) 
				if (blurEffect) blurEffect.blurSize = MaxSize * timer / Period;
		}
		
		if (timerNoise>0){
			timerNoise-=Time.deltaTime;
			if (timerNoise<0) {
				hit = false;
				transform.localRotation = initialRotation;
				timerNoise = 0;
			}
			// Each frame keeps 1/(1+5·dt) of the offset, which is about 92% at 60 fps.
			if (hit) 
				transform.localRotation = Quaternion.Slerp (initialRotation, transform.localRotation, 1 / (1 + 5 * Time.deltaTime));
		}
	}
	
	public virtual void Main() {
	}
}
