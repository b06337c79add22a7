using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HeightIndic : MonoBehaviour {

	Transform palyer;
	Text thetext;

	// Use this for initialization
	public virtual void Start () {

		palyer = GameObject.Find("Player").transform;
		thetext = GetComponent(typeof(Text)) as Text;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		int rh = (int) (palyer.position.y*3.281f/5);
		thetext.text = (rh*5).ToString("000");
	}
}
