/*
 * Draws the planned route as green GL lines over the screen, joining the waypoint toggles listed
 * in wps.wpnums in order and closing back to the first; nothing is drawn while the first slot is
 * -1.
 */
using UnityEngine;
using System.Collections;

public class MapRepresent : MonoBehaviour {

	public WaypointSwitch wps;
	public Material routelineMat;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Starts a new coroutine every frame, each drawing once at that frame's end.
		StartCoroutine(OnFinalPostRender());
	}

	public IEnumerator OnFinalPostRender() {
		if (wps.wpnums[0]==-1) yield break;
		yield return new WaitForEndOfFrame();
		GL.PushMatrix();

		routelineMat.SetPass (0);

		GL.LoadOrtho();
		GL.Begin(GL.LINES);

		GL.Color (Color.green);
		Vector3 pos = wps.wptoggles[wps.wpnums[0]].transform.FindChild("Background").position;
		// Dividing by screen size maps pixel positions into the 0..1 range set by GL.LoadOrtho.
		GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);

		// Each used slot emits its point twice, ending one segment and starting the next, so
		// GL.LINES pairs stay aligned; -1 slots are skipped without breaking the chain.
		for (int i=1;i<6;i++) {
			if (wps.wpnums[i]==-1) {
				continue;
			}
			pos = wps.wptoggles[wps.wpnums[i]].transform.FindChild("Background").position;
			GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
			GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);
		}

		pos = wps.wptoggles[wps.wpnums[0]].transform.FindChild("Background").position;
		GL.Vertex3(pos.x/Screen.width, pos.y/Screen.height, 0);

		GL.End();

		GL.PopMatrix();
	}
}
