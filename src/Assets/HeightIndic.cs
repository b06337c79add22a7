using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HeightIndic : MonoBehaviour {

	Transform player;
	Text thetext;

	// Use this for initialization
	public virtual void Start () {

		player = GameObject.Find("Player").transform;
		thetext = GetComponent(typeof(Text)) as Text;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		// Metres to feet, truncated to 5 ft steps: y=10 gives 32.81, then 6, then "030". The cast
		// truncates toward zero.
		int rh = (int) (player.position.y*3.281f/5);
		thetext.text = (rh*5).ToString("000");
	}
}
