/*
 * Keeps the mission score: spawned objects report through the Add methods, raising the highest
 * reachable score, and destroyed ones through the Kill methods, raising the earned score. Each
 * kill writes career totals to PlayerPrefs as the baselines read at Start plus this mission's
 * counts. The Prev baselines hold zero until Start reads them.
 */
using UnityEngine;

public class MissionScript : MonoBehaviour {

	public int SoldiersTotal = 0;
	public int CampsTotal = 0;
	public int TrucksTotal = 0;
	public int GasTrucksTotal = 0;
	public int SoldiersKilled = 0;
	public int CampsKilled = 0;
	public int TrucksKilled = 0;
	public int GasTrucksKilled = 0;
	public int MaxScore = 0;
	public int TotalScore = 0;
	public int SoldierPoints = 1;
	public int CampPoints = 5;
	public int TruckPoints = 5;
	public int GasTruckPoints = 15;

	public int PrevScore;
	public int PrevSoldiersKilled;
	public int PrevCampsKilled;
	public int PrevTrucksKilled;
	public int PrevGasTrucksKilled;

	public void AddSoldier() {SoldiersTotal++;UpdateMaxScore();}
	public void AddCamp() {CampsTotal++;UpdateMaxScore();}
	public void AddTruck() {TrucksTotal++;UpdateMaxScore();}
	public void AddGasTruck() {GasTrucksTotal++;UpdateMaxScore();}

	public void UpdateMaxScore() {
		// Weighted sum of spawned counts, e.g. 10 soldiers, 2 camps and 1 gas truck give
		// 10*1+2*5+1*15 = 35.
		MaxScore = SoldiersTotal*SoldierPoints + CampsTotal*CampPoints + TrucksTotal*TruckPoints + GasTrucksTotal*GasTruckPoints;
	}

	public void KillSoldier() {SoldiersKilled++;UpdateTotalScore();}
	public void KillCamp() {CampsKilled++;UpdateTotalScore();}
	public void KillTruck() {TrucksKilled++;UpdateTotalScore();}
	public void KillGasTruck() {GasTrucksKilled++;UpdateTotalScore();}

	public void UpdateTotalScore() {
		TotalScore = SoldiersKilled*SoldierPoints + CampsKilled*CampPoints + TrucksKilled*TruckPoints + GasTrucksKilled*GasTruckPoints;
		// Each call stores baseline plus current counts, so repeated kills overwrite the saved
		// values rather than adding to them twice.
		PlayerPrefs.SetInt ("TotalScore", PrevScore + TotalScore);
		PlayerPrefs.SetInt ("SoldiersKilled", PrevSoldiersKilled + SoldiersKilled);
		PlayerPrefs.SetInt ("CampsKilled", PrevCampsKilled + CampsKilled);
		PlayerPrefs.SetInt ("TrucksKilled", PrevTrucksKilled + TrucksKilled);
		PlayerPrefs.SetInt ("GasTrucksKilled", PrevGasTrucksKilled + GasTrucksKilled);
	}
	
	// Use this for initialization
	void Start () {
		// Only kill counts and the earned score are reset; spawn totals and MaxScore keep whatever
		// Add calls have already made.
		SoldiersKilled = 0;
		CampsKilled = 0;
		TrucksKilled = 0;
		GasTrucksKilled = 0;
		TotalScore = 0;

		PrevScore = PlayerPrefs.GetInt ("TotalScore");
		PrevSoldiersKilled = PlayerPrefs.GetInt ("SoldiersKilled");
		PrevCampsKilled = PlayerPrefs.GetInt ("CampsKilled");
		PrevTrucksKilled = PlayerPrefs.GetInt ("TrucksKilled");
		PrevGasTrucksKilled = PlayerPrefs.GetInt ("GasTrucksKilled");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
