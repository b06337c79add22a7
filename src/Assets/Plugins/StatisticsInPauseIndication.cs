/*
 * Shows the running mission's score and kill counts on the pause screen, refreshed every frame
 * from the MissionScript on the object named Mission. Start must find every object by name before
 * Update reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class StatisticsInPauseIndication : MonoBehaviour
{
	//references
	private Text ScoreText;
	private Text CampsKilledText;
	private Text SoldjersKilledText;
	private Text GasTrucksKilledText;
	private Text TrucksKilledText;
	private MissionScript Mission;
	
	public virtual void Start()
	{
		ScoreText=GameObject.Find("ScoreText").GetComponent(typeof(Text)) as Text;
		CampsKilledText=GameObject.Find("CampsKilledText").GetComponent(typeof(Text)) as Text;
		SoldjersKilledText=GameObject.Find("SoldjersKilledText").GetComponent(typeof(Text)) as Text;
		GasTrucksKilledText=GameObject.Find("GasTrucksKilledText").GetComponent(typeof(Text)) as Text;
		TrucksKilledText=GameObject.Find("TrucksKilledText").GetComponent(typeof(Text)) as Text;
		
		Mission=GameObject.Find("Mission").GetComponent(typeof(MissionScript)) as MissionScript;
	}
	
	public virtual void Update()
	{
		// These are live mission counters, not the PlayerPrefs totals shown by the menu panel.
		ScoreText.text=Mission.TotalScore.ToString();
		CampsKilledText.text=Mission.CampsKilled.ToString();
		SoldjersKilledText.text=Mission.SoldiersKilled.ToString();
		GasTrucksKilledText.text=Mission.GasTrucksKilled.ToString();
		TrucksKilledText.text=Mission.TrucksKilled.ToString();
	}
}
