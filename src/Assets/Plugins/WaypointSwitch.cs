/*
 * Lets the player step through the saved route during flight. Start reads six waypoint slots from
 * PlayerPrefs, with -1 for empty, starts the helicopter at the first filled one and hides the
 * labels of waypoints not on the route. Next and Prev move to the next filled slot, wrapping
 * around, and show the map for Delay seconds. Update syncs the map toggles, fades the map out over
 * the last tenth of Delay and, once the timer ends, hands the chosen waypoint to the helicopter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class WaypointSwitch : MonoBehaviour
{
	public float Delay=3;
	public float Timer;
	public Toggle[] wptoggles;
	public GameObject MapImage;
	public GameObject HUDImage;
	private HelicopterFlight hflt;
	
	/// <summary>
	/// Toggle index of the chosen waypoint; Rindex is the route slot it came from.
	/// </summary>
	public int WPindex;

	public int Rindex;
	
	public int[] wpnums=new int[6];
	
	
	public virtual int nextwp()
	{
		// Steps through the six slots in a cycle, so slot 5 wraps to 0; prevwp goes the other way.
		if (Rindex < (wpnums.Length-1)) Rindex++;
		else Rindex=0;
		return wpnums[Rindex];
	}
	
	public virtual int prevwp()
	{
		if (Rindex > 0) Rindex--;
		else Rindex=(wpnums.Length - 1);
		return wpnums[Rindex];
	}
	
	public virtual void Next()
	{
		MapImage.SetActive(true);
		HUDImage.SetActive(false);
		Timer=Delay;
		var i=0;
		int alpha=1;
		Color myNewAlphaColor =new Color((MapImage.GetComponent(typeof(RawImage)) as RawImage).color.r,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.g,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.b, alpha);
		(MapImage.GetComponent(typeof(RawImage)) as RawImage).color=myNewAlphaColor;
		// At most six steps are tried, so a route with empty slots still lands on a filled one.
		// The map is first made opaque again in case a fade was under way.
		for (; i < 6; i++) if (nextwp() != - 1){
			WPindex=wpnums[Rindex];
			break;
		}
	}
	
	public virtual void Prev()
	{
		MapImage.SetActive(true);
		Timer=Delay;
		var i=0;
		int alpha=1;
		Color myNewAlphaColor =new Color((MapImage.GetComponent(typeof(RawImage)) as RawImage).color.r,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.g,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.b, alpha);
		(MapImage.GetComponent(typeof(RawImage)) as RawImage).color=myNewAlphaColor;
		for (; i < 6; i++) if (prevwp() != - 1) {
			WPindex=wpnums[Rindex];
			break;
		}
	}
	
	public virtual void Start()
	{
		hflt=(GameObject.Find("Player").GetComponent(typeof(HelicopterFlight)) as HelicopterFlight);
		
		var found=false;
		var slot=0;
		for (; slot < 6; slot++) {
			wpnums[slot]=(PlayerPrefs.GetInt("Waypoint"+(slot+1).ToString(),- 1));
			if (wpnums[slot] != - 1) found=true;
		}
		
		// With no saved route, waypoint 0 becomes the only stop, so the scan below always finds a
		// filled slot.
		if (!found) wpnums[0]=0;
		
		Rindex=0;
		while (wpnums[Rindex] == - 1) Rindex++;
		
		WPindex=wpnums[Rindex];
		hflt.SetStartingPoint(WPindex);
		wptoggles[WPindex].isOn=true;
		(gameObject.GetComponentInChildren(typeof(Text)) as Text).text=(wptoggles[WPindex].GetComponentInChildren(typeof(Text)) as Text).text;
		Timer=Delay;
		
		var toggleIndex=0;
		for (; toggleIndex < wptoggles.Length; toggleIndex++) {
			found=false;
			slot=0;
			// Labels stay visible only on toggles that appear in some route slot.
			for (; slot < 6; slot++) if (wpnums[slot] == toggleIndex) found=true;
			if (!found) wptoggles[toggleIndex].gameObject.transform.Find("Label").gameObject.SetActive(false);
		}
		
	}

	public virtual void Update()
	{
		Timer-=Time.deltaTime;
		if (Timer < 0) {
			Timer=0;
			MapImage.SetActive(false);
			HUDImage.SetActive(true);
			// This runs every frame once the timer has run out, so the helicopter keeps the last
			// chosen waypoint.
			hflt.CurrentPoint=WPindex;
		}else{
			// With Delay 3 the fade covers the last 0.3 s; for example, Timer 0.15 gives alpha
			// 0.5.
			if (Timer < Delay*0.1f) { //fadeout
				float alpha=Timer/(Delay*0.1f);
				Color myNewAlphaColor =new Color((MapImage.GetComponent(typeof(RawImage)) as RawImage).color.r,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.g,(MapImage.GetComponent(typeof(RawImage)) as RawImage).color.b,alpha);
				(MapImage.GetComponent(typeof(RawImage)) as RawImage).color=myNewAlphaColor;
			}else if (Timer < Delay*0.9f) {
				// Between 10% and 90% of Delay, only the chosen waypoint's toggle is on, and its
				// label is copied to this object's text.
				var i=0;
				for (; i < wptoggles.Length; i++) if (i == WPindex) {
					wptoggles[i].isOn=true;
					(gameObject.GetComponentInChildren(typeof(Text)) as Text).text=(wptoggles[i].GetComponentInChildren(typeof(Text)) as Text).text;
				}else wptoggles[i].isOn=false;
			}
		}
	}
}
