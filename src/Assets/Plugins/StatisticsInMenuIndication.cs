/*
 * Fills the menu statistics panel once at start from lifetime totals stored in PlayerPrefs, and
 * derives from the total score a rank that gates waypoint choice. The text, rank image and slider
 * references are looked up by object name, which replaces any set in the inspector. The rank picks
 * a band for the progress slider, shifts the rank image's UV window to its cell, limits which
 * waypoint toggles can be used and raises the waypoint limit on the shared WaypointsListEdit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class StatisticsInMenuIndication : MonoBehaviour
{
	//references
	public Toggle[] wptoggles;
	/// <summary>
	/// The slot images are made fully opaque when the rank unlocks a fifth or sixth waypoint.
	/// </summary>
	public Image wpslot5;
	public Image wpslot6;
	public WaypointsListEdit WaypointsList;
	public Text ScoreText;
	public Text CampsKilledText;
	public Text SoldjersKilledText;
	public Text GasTrucksKilledText;
	public Text TrucksKilledText;
	public RawImage RankImage;
	public Slider NextRankSlider;
	
	
	public virtual void Start()
	{
		ScoreText=GameObject.Find("ScoreText").GetComponent(typeof(Text)) as Text;
		CampsKilledText=GameObject.Find("CampsKilledText").GetComponent(typeof(Text)) as Text;
		SoldjersKilledText=GameObject.Find("SoldjersKilledText").GetComponent(typeof(Text)) as Text;
		GasTrucksKilledText=GameObject.Find("GasTrucksKilledText").GetComponent(typeof(Text)) as Text;
		TrucksKilledText=GameObject.Find("TrucksKilledText").GetComponent(typeof(Text)) as Text;
		RankImage=GameObject.Find("RankImage").GetComponent(typeof(RawImage)) as RawImage;
		NextRankSlider=GameObject.Find("NextRankSlider").GetComponent(typeof(Slider)) as Slider;
		
		int TotalScore=0;
		TotalScore=(PlayerPrefs.GetInt("TotalScore"));
		ScoreText.text=TotalScore.ToString();
		
		int RankIndex=0;
		
		// This covers scores below 250, which keep rank 0 and leave the slider's range as set in
		// the scene.
		NextRankSlider.value=TotalScore;
		// Each band maps the slider from this rank's threshold to the next one. For example, 3500
		// falls in 3000–4000, giving rank 5 with the bar half full; 50000 and above is rank 10
		// with a full bar.
		if (TotalScore>=50000) {
			RankIndex=10;
			NextRankSlider.minValue=0;
			NextRankSlider.maxValue=1;
			NextRankSlider.value=1;
		}else if (TotalScore>=20000) {
			RankIndex=9;
			NextRankSlider.minValue=20000;
			NextRankSlider.maxValue=50000;
			NextRankSlider.value=TotalScore;
		}else if (TotalScore>=10000) {
			RankIndex=8;
			NextRankSlider.minValue=10000;
			NextRankSlider.maxValue=20000;
			NextRankSlider.value=TotalScore;
		}else if (TotalScore>=5000) {
     		RankIndex=7;
     		NextRankSlider.minValue=5000;
     		NextRankSlider.maxValue=10000;
     		NextRankSlider.value=TotalScore;
		}else if (TotalScore>=4000) {
     		RankIndex=6;
     		NextRankSlider.minValue=4000;
     		NextRankSlider.maxValue=5000;
     		NextRankSlider.value=TotalScore;
  		}else if (TotalScore>=3000) {
     		RankIndex=5;
     		NextRankSlider.minValue=3000;
     		NextRankSlider.maxValue=4000;
     		NextRankSlider.value=TotalScore;
  		}else if (TotalScore>=2000) {
     		RankIndex=4;
     		NextRankSlider.minValue=2000;
     		NextRankSlider.maxValue=3000;
     		NextRankSlider.value=TotalScore;
  		}else if (TotalScore>=1000) {
     		RankIndex=3;
     		NextRankSlider.minValue=1000;
     		NextRankSlider.maxValue=2000;
     		NextRankSlider.value=TotalScore;
  		}else if (TotalScore>=500) {
     		RankIndex=2;
     		NextRankSlider.minValue=500;
     		NextRankSlider.maxValue=1000;
     		NextRankSlider.value=TotalScore;
  		}else if (TotalScore>=250) {
     		RankIndex=1;
     		NextRankSlider.minValue=250;
     		NextRankSlider.maxValue=500;
     		NextRankSlider.value=TotalScore;
  		}
	
		// The rank image is treated as a strip of 11 cells, so rank 5 sets uvRect.x to 5/11 ≈
		// 0.455.
		float srnk=RankIndex*1.0f/11;
		Rect tmpRect=RankImage.uvRect;
		tmpRect.x=srnk;
		RankImage.uvRect=tmpRect;
		
		CampsKilledText.text=(PlayerPrefs.GetInt("CampsKilled")).ToString();
		SoldjersKilledText.text=(PlayerPrefs.GetInt("SoldiersKilled")).ToString();
		GasTrucksKilledText.text=(PlayerPrefs.GetInt("GasTrucksKilled")).ToString();
		TrucksKilledText.text=(PlayerPrefs.GetInt("TrucksKilled")).ToString();
		
		//stupidly lock waypoints menu
		for (int i=0;i<21;i++) {
			// Toggle i can be used only when i ≤ 10 + rank, so rank 0 opens the first 11 and rank
			// 10 opens all 21.
			if (wptoggles[i])
				wptoggles[i].interactable=(i<=10+RankIndex);
		}
		// Rank 4 and up unlocks a fifth waypoint slot and rank 7 and up a sixth; the later check
		// overrides the limit of 5.
		if (RankIndex>3) {
			Color myNewAlphaColor=new Color(wpslot5.color.r,wpslot5.color.g,wpslot5.color.b,1);
			wpslot5.color=myNewAlphaColor;
			WaypointsList.WaypointLimit=5;
		}
		if (RankIndex>6) {
			Color myNewAlphaColor=new Color(wpslot6.color.r,wpslot6.color.g,wpslot6.color.b,1);
			wpslot6.color=myNewAlphaColor;
			WaypointsList.WaypointLimit=6;
		}
	}
	

	public virtual void Update()
	{
	}
}
