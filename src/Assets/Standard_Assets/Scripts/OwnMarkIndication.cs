/*
 * Moves a minimap marker with the player: world X and Z map linearly onto its anchored position,
 * and the player's heading rotates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwnMarkIndication : MonoBehaviour {

	Vector2 zero;
	Vector2 k;
	Transform player;
	RectTransform thetransform;

	// Use this for initialization
	void Start () {
		// Offset at the world origin and UI units per world unit, e.g. world x=1000 gives 20+24.3
		// = 44.3.
		zero = new Vector2(20, -230);
		k = new Vector2(0.0243f, 0.025f);
		player = GameObject.Find ("Player").transform;
		thetransform = GetComponent(typeof(RawImage)).GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		thetransform.anchoredPosition = new Vector3(zero.x+player.position.x*k.x, zero.y+player.position.z*k.y);
		// The heading is negated so the marker turns the opposite way about its z axis.
		float alpha = -player.rotation.eulerAngles.y;
		Quaternion q = thetransform.rotation;
		Vector3 euler = q.eulerAngles;
		euler.z = alpha;
		q.eulerAngles = euler;
		thetransform.rotation = q;
	}
}
