/*
 * Checks the splash scenes and MainMenu: fade timing, statistics and rank from stored PlayerPrefs,
 * route planning with waypoint toggles and their limit, mission start, exit through Program.Main,
 * canvas scaling and the start button blink. Most tests load MainMenu and step one Frame before
 * reading it, and the Menu and Toggle helpers also step a frame after each change.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {

	[Fact]
	public void Splash () {
		// The logo is almost opaque at 1 s and almost gone at 1.9 s. The splash is still shown
		// then, and MainMenu is loaded by 2.1 s.
		Wait(1);
		Assert.True(Find<RawImage>("LogoImage").color.a > 0.95f);
		Assert.Equal(0.125f, Find<RawImage>("BackgroundImage").color.r, 0.001f);
		Wait(0.9f);
		Assert.True(Find<RawImage>("LogoImage").color.a < 0.05f);
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Wait(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SplashWithAdvert () {
		// The ad splash reaches MainMenu within 2.2 s both as built and with its ads field set to
		// null.
		Load("SplashSceneAD");
		Wait(1);
		Assert.Equal(0.125f, Find<RawImage>("BackgroundImage").color.b, 0.001f);
		Wait(1.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("SplashSceneAD");
		Find<LoaderADScript>("Loader").ads = null;
		Wait(2.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static void Menu (int score) {
		PlayerPrefs.SetInt("TotalScore", score);
		Load("MainMenu");
		Frame();
	}

	[Fact]
	public void MenuStatisticsAndRank () {
		PlayerPrefs.SetInt("CampsKilled", 3);
		PlayerPrefs.SetInt("SoldiersKilled", 7);
		PlayerPrefs.SetInt("GasTrucksKilled", 1);
		PlayerPrefs.SetInt("TrucksKilled", 2);
		// A score of 1500 lies between the ranks at 1000 and 2000, so the rank image shows frame 3
		// of 11 and the slider runs from 1000 to 2000.
		Menu(1500);
		Assert.Equal("1500 3 7 1 2", string.Join(" ", new[] { "ScoreText", "CampsKilledText", "SoldjersKilledText", "GasTrucksKilledText", "TrucksKilledText" }.Select(n => Find<Text>(n).text)));
		Assert.Equal(3 / 11f, Find<RawImage>("RankImage").uvRect.x, 4);
		Slider next = Find<Slider>("NextRankSlider");
		Assert.Equal((1000f, 2000f, 1500f), (next.minValue, next.maxValue, next.value));
	}

	// Rank by score, just under and at a threshold: waypoints past 10 + rank locked, fifth slot above rank 3, sixth above 6.
	[Fact]
	public void RankThresholdsLockWaypointsAndUnlockSlots () {
		// Each row is score, rank and waypoint limit. 249 and 250 straddle a threshold, so the
		// slider for 249 runs 0..250; at top rank 10 it is full at 0..1.
		foreach (var (score, rank, limit) in new[] { (249, 0, 4), (250, 1, 4), (1999, 3, 4), (2000, 4, 5), (4999, 6, 5), (5000, 7, 6), (50000, 10, 6) }) {
			Menu(score);
			Assert.Equal(rank / 11f, Find<RawImage>("RankImage").uvRect.x, 4);
			WaypointsListEdit list = Find<WaypointsListEdit>("MapImage");
			Assert.Equal(limit, list.WaypointLimit);
			Assert.True(list.wptoggles[10 + rank].interactable);
			if (rank < 10) Assert.False(list.wptoggles[11 + rank].interactable);
			Assert.Equal(limit >= 5 ? 1 : 0.3f, Find<Image>("Slot5Image").color.a, 2);
			Assert.Equal(limit == 6 ? 1 : 0.3f, Find<Image>("Slot6Image").color.a, 2);
			Slider next = Find<Slider>("NextRankSlider");
			if (score == 249) Assert.Equal((0f, 250f, 249f), (next.minValue, next.maxValue, next.value));
			if (rank == 10) Assert.Equal((0f, 1f, 1f), (next.minValue, next.maxValue, next.value));
		}
	}

	/// <summary>
	/// Slot texts 1 to 6 with the empty ones dropped.
	/// </summary>
	static string Route () { return string.Join(",", Enumerable.Range(1, 6).Select(i => Find<Text>("Slot" + i).text).Where(t => t != "")); }
	static void Toggle (int waypoint, bool on) { Find<Toggle>("Waypoint" + waypoint).isOn = on; Frame(); }

	[Fact]
	public void RoutePlanning () {
		Load("MainMenu");
		Frame();
		Assert.Equal("WP1", Route());
		Toggle(2, true);
		Toggle(8, true);
		Assert.Equal("WP1,WP2,WP8", Route());
		// The mission time grows with the route: WP1, WP2, WP8 gives 08:40, and WP1, WP8 gives
		// 05:20.
		Assert.Equal("08:40", Find<Text>("MissionTimeText").text);
		Toggle(2, false);
		Assert.Equal("WP1,WP8", Route());
		Assert.Equal("05:20", Find<Text>("MissionTimeText").text);
		Assert.Equal(2, GL.lines.Count);
		Find("StartButton").SendMessage("LoadBattleScene", SendMessageOptions.DontRequireReceiver);
		// The route is stored as indexes (WP8 is 7, an empty slot is -1) and MissionTime in
		// seconds, 320 for 05:20. Reopening the menu restores the route.
		Assert.Equal((0, 7, -1, 320f), (PlayerPrefs.GetInt("Waypoint1"), PlayerPrefs.GetInt("Waypoint2"), PlayerPrefs.GetInt("Waypoint3"), PlayerPrefs.GetFloat("MissionTime")));
		Load("MainMenu");
		Frame();
		Assert.Equal("WP1,WP8", Route());
		Assert.True(Find<Toggle>("Waypoint8").isOn);
	}

	[Fact]
	public void RouteStopsAtTheWaypointLimit () {
		Load("MainMenu");
		Frame();
		// With no score stored the limit is 4, so WP5 is refused and its toggle stays off.
		foreach (int wp in new[] { 2, 3, 4, 5 }) Toggle(wp, true);
		Assert.Equal("WP1,WP2,WP3,WP4", Route());
		Assert.False(Find<Toggle>("Waypoint5").isOn);
	}

	[Fact]
	public void StartMissionAndShowHideMap () {
		Wait(2.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		GameObject button = Find("StartButton");
		button.SendMessage("HideMap", SendMessageOptions.DontRequireReceiver);
		Assert.False(Find("MapImage").activeSelf);
		button.SendMessage("ShowMap", SendMessageOptions.DontRequireReceiver);
		Assert.True(Find("MapImage").activeSelf);
		Toggle(3, true);
		// The wait icon shows first. The scene changes on the next frame, and the player is at the
		// start point one frame after that.
		button.SendMessage("LoadBattleScene", SendMessageOptions.DontRequireReceiver);
		Assert.True(Find("WaitIconImage").activeSelf);
		Frame();
		Assert.Equal("BattleScene", Application.loadedLevelName);
		Frame();
		Vector3 start = Find("WP1").transform.position + new Vector3(0, 50, -800);
		Assert.True((Find("Player").transform.position - start).magnitude < 1);
	}

	[Fact]
	public void Exit () {
		Load("MainMenu");
		Frame();
		// ExitGame sets the quit flag, which Main clears again by restarting. The scripted input
		// then reports "x" as not a number, reaches MainMenu after 2.2 s, and clicking exit makes
		// "quit" the last line.
		Find("ExitButton").SendMessage("ExitGame", SendMessageOptions.DontRequireReceiver);
		Assert.True(Engine.quitting);
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader("wait x\nwait 2.2\nclick ExitButton ExitGame\n"));
		Console.SetOut(output);
		Program.Main();
		Assert.EndsWith("quit", output.ToString().Trim());
	}

	[Fact]
	public void ScreenScaling () {
		Screen.width = 1200;
		Screen.height = 960;
		Load("MainMenu");
		Frame();
		Assert.Equal(1.5f, Find<CanvasScaler>("Canvas").scaleFactor);
	}

	[Fact]
	public void ButtonBlink () {
		Load("MainMenu");
		Image button = Find<Image>("StartButton");
		// The waits add up: alpha is 1 at 0.1 s, 0.5 at 0.3 s and at 2.0 s, 1 at 2.1 s and 0.5 at
		// 2.3 s. No Frame follows the Load here.
		foreach (var (seconds, alpha) in new[] { (0.1f, 1f), (0.2f, 0.5f), (1.7f, 0.5f), (0.1f, 1f), (0.2f, 0.5f) }) {
			Wait(seconds);
			Assert.Equal(alpha, button.color.a);
		}
	}
}
