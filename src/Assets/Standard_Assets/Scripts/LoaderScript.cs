/*
 * Runs a timed splash screen: over Delay seconds the logo fades in and out while the background
 * brightens from black to white, then the MainMenu scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoaderScript : MonoBehaviour {
	public float Delay = 2;
	float time = 0;
	public RawImage LogoImage;
	public RawImage BgImage;

	// Use this for initialization
	void Start() {
		
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		float k = time/Delay;
		if (k>1) k=1;
		// The half sine makes logo alpha j*j zero at both ends and 1 halfway (k=0.5), while the
		// cubed k brightens slowly: 0.125 at halfway.
		float j = Mathf.Sin(k*Mathf.PI);
		k = k * k * k;
		float o = j*j;
		LogoImage.color = new Color(LogoImage.color.r,LogoImage.color.g,LogoImage.color.b,	o);
		BgImage.color = new Color(k, BgImage.color.g, BgImage.color.b, BgImage.color.a);
		
		BgImage.color = new Color(BgImage.color.r, k, BgImage.color.b, BgImage.color.a);
		BgImage.color = new Color(BgImage.color.r, BgImage.color.g, k, BgImage.color.a);
		if (time >= Delay)
			Application.LoadLevel("MainMenu");
	}
}
