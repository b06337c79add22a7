/*
 * Shows the helicopter's V multiplied by 3.281 and cut toward zero to a step of 5. For example, V
 * 10 gives 32.81, then 30, shown as 030.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class VIndic : MonoBehaviour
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
			int tempVelocity=(int)(hflt.V*3.281f/5);
			thetext.text=(tempVelocity*5).ToString("000");
	}
}
