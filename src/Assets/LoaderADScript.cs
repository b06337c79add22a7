/*
 * Fades a logo in and out while the background goes from black to white over Delay seconds. It
 * then shows an ad once, or loads "MainMenu" if no ads component is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LoaderADScript : MonoBehaviour {

	public float Delay = 2;
	float time;
	public RawImage LogoImage;
	public RawImage BgImage;
	public UnityADScriptCS ads;
	bool done;

	// Use this for initialization
    public virtual void Start() {

		done = false;
	}
	
	// Update is called once per frame
    public virtual void Update() {

		if (done) return;

        time += Time.deltaTime;

		float t = time/Delay;
		if (t>1) t=1;
		// Alpha is sin² of π·t, which peaks at half of Delay. The background uses t³, so it is
		// only 0.125 at that midpoint.
		float t1 = Mathf.Sin(Mathf.PI*t);
		t= t*t*t;
		float a = t1*t1;
		
		Color logocolor = LogoImage.color;
		logocolor.a = a;
		LogoImage.color = logocolor;
		Color bgcolor = BgImage.color;
		bgcolor.r = t;
		BgImage.color = bgcolor;
		bgcolor = BgImage.color;
		bgcolor.g = t;
		BgImage.color = bgcolor;
		bgcolor = BgImage.color;
		bgcolor.b = t;
		BgImage.color = bgcolor;

		if (time >= Delay) {
			if (ads) {
				ads.ShowAD();
				done = true;
			}
			else Application.LoadLevel("MainMenu");
		}
	}
}
