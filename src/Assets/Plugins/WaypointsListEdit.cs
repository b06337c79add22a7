/*
 * Edits the mission route on the map. Toggles pick waypoints, and wpnums keeps up to six chosen
 * toggle indices in order, with -1 for an empty slot. Start caches the toggle labels, then either
 * loads the route from PlayerPrefs or writes the current one, and derives a map scale from the
 * first two toggles. Each Update matches wpnums to the toggles, caps the count at WaypointLimit,
 * packs filled slots to the front, refreshes the slot labels and mission time, and starts a
 * coroutine that draws the route as a closed loop after the frame ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang;

[Serializable]
public class WaypointsListEdit : MonoBehaviour
{
	public Toggle[] wptoggles;
	private Text[] wplabels;
	

	public Text[] wpselected;
	
	public int[] wpnums=new int[6];
	
	/// <summary>
	/// Scale factor set so that the gap between toggles 0 and 1 counts as 3200; leg lengths are
	/// multiplied by it.
	/// </summary>
	private float pix2m;
	
	
	public Text MissionTimeText;
	public float MissionTime;
	
	public int WaypointLimit=4;

	public Material routelineMat;

	public virtual void Save()
	{
		var toggleIndex=0;
		for (; toggleIndex < wptoggles.Length; toggleIndex++) wptoggles[toggleIndex].isOn=false;
		
		var slot=0;
		for (; slot < 6; slot++) wpselected[slot].text=string.Empty;
		
		slot=0;
		for (; slot < 6; slot++) {
			// Slots that are empty or name a toggle out of range are stored as -1.
			if (wpnums[slot] != - 1 && wpnums[slot] < wptoggles.Length) {
				PlayerPrefs.SetInt("Waypoint"+(slot+1).ToString(),wpnums[slot]);
				wptoggles[wpnums[slot]].isOn=true;
				wpselected[slot].text=wplabels[wpnums[slot]].text;
			}else PlayerPrefs.SetInt("Waypoint"+(slot+1).ToString(),- 1);
		}
		
		PlayerPrefs.SetFloat("MissionTime",MissionTime);
	}
	
	public virtual void Load()
	{
		var toggleIndex=0;
		for (; toggleIndex < wptoggles.Length; toggleIndex++) wptoggles[toggleIndex].isOn=false;
		
		var slot=0;
		for (; slot < 6; slot++) {
			wpnums[slot]=- 1;
			wpselected[slot].text=string.Empty;
		}
		
		slot=0;
		for (; slot < 6; slot++) {
			// Reading stops at the first missing key, leaving the later slots empty.
			if (!PlayerPrefs.HasKey("Waypoint"+(slot+1).ToString())) break;
			wpnums[slot]=(PlayerPrefs.GetInt("Waypoint"+(slot+1).ToString(),- 1));
			if (wpnums[slot] != - 1) {
				wptoggles[wpnums[slot]].isOn=true;
				wpselected[slot].text=wplabels[wpnums[slot]].text;
			}
		}
		
	}
	
	public virtual void Start()
	{
		wplabels=new Text[wptoggles.Length];
		var i=0;
		for (; i < wptoggles.Length; i++) wplabels[i]=(wptoggles[i].gameObject.GetComponentInChildren(typeof(Text)) as Text);
		
		if (!PlayerPrefs.HasKey("Waypoint1")) Save();
		else Load();
		
		pix2m=3200f/((wptoggles[1].transform.position - wptoggles[0].transform.position).magnitude);
	}
	
	public virtual void Update()
	{
		var slot=0;
		var found=false;
		for (; slot < 6; slot++) {
			// A slot whose toggle has been switched off is cleared.
			if (wpnums[slot] == - 1) continue;
			found=false;
			var j=0;
			for (; j < wptoggles.Length; j++) if (!wptoggles[wpnums[slot]].isOn) {
				found=true;
				break;
			}
		
			if (found) wpnums[slot]=- 1;
		}
	
		var toggleIndex=0;
		int tmp;
		for (; toggleIndex < wptoggles.Length; toggleIndex++) {
			if (!wptoggles[toggleIndex].isOn) continue;
			found=false;
			slot=0;
			for (; slot < 6; slot++) if (wpnums[slot] == toggleIndex) {
				found=true;
				break;
			}
		
			// A newly switched-on toggle takes the first free slot below WaypointLimit. If no slot
			// is free, the toggle is switched back off, so the limit holds.
			if (!found) {
				found=false;
				slot=0;
				for (; slot < WaypointLimit; slot++) {
					if (wpnums[slot] == - 1) {
						wpnums[slot]=toggleIndex;
						found=true;
						break;
					}
				}
				
				if (!found) wptoggles[toggleIndex].isOn=false;
			}
		}
		
		found=true;
		// Empty slots are swapped with filled ones after them until nothing moves. Filled slots
		// keep their order and sit at the front, so [3,-1,7] becomes [3,7,-1].
		while (found) {
			found=false;
			slot=0;
			for (; slot < 5; slot++) if (wpnums[slot] == - 1 && wpnums[slot+1] != - 1) {
				tmp=wpnums[slot];
				wpnums[slot]=wpnums[slot+1];
				wpnums[slot+1]=tmp;
				found=true;
			}
		
		}
		
		slot=0;
		for (; slot < 6; slot++) if (wpnums[slot] >= 0) wpselected[slot].text=wplabels[wpnums[slot]].text;
		else wpselected[slot].text=string.Empty;
		
		// Mission time is 20, plus 120 per waypoint, plus 10 per leg for each started 600 scaled
		// units. Two waypoints 1500 units apart give 20+240+30 = 290 s, shown as 04:50.
		var dist=20f;
		slot=0;
		for (; slot < 6; slot++) {
			if (wpselected[slot].text == string.Empty) break;
			dist+=120;
			if (slot > 0) {
				float d=(wptoggles[wpnums[slot]].transform.position - wptoggles[wpnums[slot-1]].transform.position).magnitude;
				dist+=10*Mathf.CeilToInt(d*pix2m/600);
			}
		}
		MissionTime=dist;
		
		int seconds=(int)(dist%60);
		int minutes=(int)((dist/60));
		MissionTimeText.text=string.Format("{0:00}:{1:00}",minutes,seconds);
		
		StartCoroutine_Auto(OnFinalPostRender());
	}


	public virtual IEnumerator OnFinalPostRender()
	{
		// An empty route draws nothing; otherwise drawing waits for the end of the frame.
		if (wpnums[0]==-1) yield break;
		yield return new WaitForEndOfFrame();
		GL.PushMatrix ();
		routelineMat.SetPass (0);
		GL.LoadOrtho ();
		GL.Begin (GL.LINES);
		GL.Color(Color.black);
		Vector3 pos=wptoggles[wpnums[0]].transform.FindChild("Background").position;
		// Screen positions are divided by the screen size to fit the 0–1 orthographic space.
		GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
		for (int i=1;i<6;i++) {
			if (wpnums[i]==-1) continue;
			pos=wptoggles[wpnums[i]].transform.FindChild("Background").position;
			GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
			// Each later waypoint is emitted twice, ending one segment and starting the next, and
			// the first waypoint closes the loop: A, B, C gives AB, BC, CA.
			GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
		}
		pos=wptoggles[wpnums[0]].transform.FindChild("Background").position;
		GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
		GL.End ();
		GL.PopMatrix ();
	}
}
