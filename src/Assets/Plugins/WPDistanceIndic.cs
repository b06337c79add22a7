/*
 * Shows the player helicopter's waypoint distance, cut toward zero to a step of 5 and padded to at
 * least three digits, so 1234 shows as 1230.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class WPDistanceIndic : MonoBehaviour
{



	private HelicopterFlight hflt;
	private Text thetext;


	public virtual void Start()
	{
		hflt=(GameObject.Find("Player").GetComponent(typeof(HelicopterFlight)) as HelicopterFlight);
		thetext=GetComponent(typeof(Text)) as Text;
	}

	public virtual void Update()
	{
		int temp=(int)(hflt.WaypointDistance/5);
		thetext.text=(temp*5).ToString("000");
	}
}
