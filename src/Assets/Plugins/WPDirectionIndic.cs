/*
 * Shows the player helicopter's waypoint direction, cut toward zero to a step of 5 and padded to
 * three digits: 47 shows as 045°. It also passes 90 minus the unrounded direction to the heading
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class WPDirectionIndic : MonoBehaviour
{
	private HelicopterFlight hflt;
	private Text thetext;
	public HeadingScale hdgscale;
	

	public virtual void Start()
	{
		hflt=(GameObject.Find("Player").GetComponent(typeof(HelicopterFlight)) as HelicopterFlight);
		thetext=GetComponent(typeof(Text)) as Text;
	}

	public virtual void Update()
	{
		{
		int temp=(int)(hflt.WaypointDirection/5);
		thetext.text=(temp*5).ToString("000")+"°";
		hdgscale.GivenRelativeCourse=90-hflt.WaypointDirection;
		}
	}
}
