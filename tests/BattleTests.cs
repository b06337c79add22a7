/*
 * Drives BattleScene through the host's engine and checks the game's scripts by the state they
 * leave: flight, sight, zoom, missiles, scoring, enemy fire, HUD, pause and terrain. Input goes
 * through Input and time through Wait and Frame, so each assertion holds at a fixed frame count.
 * Targets are struck either by a real missile placed above them (Drop) or by calling
 * Destroyable.OnCollisionEnter directly (Hit).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Game {

	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets the base reset plus a freshly
	/// loaded BattleScene. The one Frame lets the scene's scripts run before the test reads them.
	/// </summary>
	public BattleTests () {
		Load("BattleScene");
		Frame();
	}

	/// <summary>
	/// Looked up again on every use: a Load inside a test builds new objects, and a kept Transform
	/// would belong to the old scene.
	/// </summary>
	static Transform Player { get { return Find("Player").transform; } }
	static Transform Sight { get { return Find("MainCamera").transform; } }
	static bool Exists (string name) { return Engine.Objects.Any(g => g.name == name); }
	static void Press (string key) { Input.Press(key); Frame(); }

	/// <summary>
	/// Copies the player's originalmissile and sets it 500 units straight above its aim point,
	/// which is top units above the target; the caller then waits for it to come down.
	/// </summary>
	static GameObject Drop (GameObject target, float top) {
		GameObject missile = Object.Instantiate(Find<Shooting>("Player").originalmissile);
		Vector3 point = target.transform.position + Vector3.up * top;
		missile.transform.position = point + Vector3.up * 500;
		missile.GetComponent<MissileScript>().target = point;
		return missile;
	}

	/// <summary>
	/// Skips the flight: the target's Destroyable gets a collision from the player's
	/// originalmissile in the same call.
	/// </summary>
	static void Hit (GameObject target) {
		target.GetComponent<Destroyable>().OnCollisionEnter(new Collision { gameObject = Find<Shooting>("Player").originalmissile });
	}

	[Fact]
	public void AutopilotFlight () {
		HelicopterFlight flight = Find<HelicopterFlight>("Player");
		// The player starts 50 above WP1 and 800 behind it on z, and only WP1 is shown.
		Assert.True((Player.position - (Find("WP1").transform.position + new Vector3(0, 50, -800))).magnitude < 1);
		Assert.True(Find("WP1").activeSelf);
		Assert.False(Find("WP9").activeSelf);
		float distance = flight.WaypointDistance;
		Wait(5);
		Assert.Equal(0, flight.FlightMode);
		// After 5 s the autopilot is in mode 0 and more than 50 units nearer, with speed 20..40,
		// height 100..110 and radio height within 0.5 of y. After 20 s more it has left mode 0.
		Assert.True(flight.WaypointDistance < distance - 50);
		Assert.True(flight.V > 20 && flight.V < 40);
		Assert.InRange(Player.position.y, 100, 110);
		Assert.Equal(Player.position.y, flight.HRadio, 0.5f);
		Wait(20);
		Assert.NotEqual(0, flight.FlightMode);
	}

	// Zone mode near the waypoint, attack mode with the waypoint abeam; ground ahead makes the helicopter climb.
	[Fact]
	public void FlightModesAndGroundAhead () {
		HelicopterFlight flight = Find<HelicopterFlight>("Player");
		Vector3 wp = Find("WP1").transform.position;
		// Each pass puts the player 300 along -x from WP1 with heading 0, then 180, and expects
		// mode 1, then 2, half a second later.
		foreach (var (heading, mode) in new[] { (0f, 1), (180f, 2) }) {
			Player.position = wp + new Vector3(-300, 0, 0);
			Player.eulerAngles = new Vector3(0, heading, 0);
			Wait(0.5f);
			Assert.Equal(mode, flight.FlightMode);
		}
		Player.position = wp + new Vector3(0, 50, -800);
		Player.eulerAngles = Vector3.zero;
		// A 200 × 200 × 20 box 100 ahead of the reset player on z. Rising above wp.y + 52 from
		// wp.y + 50 within half a second shows that the helicopter climbed.
		Scenes.Make("Hill", null, wp.x, 100, wp.z - 700, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(200, 200, 20);
		Wait(0.5f);
		Assert.True(Player.position.y > wp.y + 52);
	}

	[Fact]
	public void WaypointSwitching () {
		// Slots 1..6 hold waypoint indexes, with -1 for empty, so the route is index 0 then 2
		// (WP1, WP3). The scene is reloaded so that the scripts read the new values.
		foreach (var (slot, wp) in new[] { (1, 0), (2, -1), (3, 2), (4, -1), (5, -1), (6, -1) }) PlayerPrefs.SetInt("Waypoint" + slot, wp);
		Load("BattleScene");
		Frame();
		WaypointSwitch switcher = Find<WaypointSwitch>("MapImage");
		Assert.True(Find("MapImage").activeSelf);
		Assert.Equal(2, GL.lines.Count);
		Assert.Equal(0, switcher.WPindex);
		// PageUp moves from index 0 to 2, the next filled slot. 3.1 s later the map hides, the HUD
		// shows and the flight heads for point 2. PageDown returns to 0 and reopens the map, and a
		// second PageDown wraps round to 2.
		Press("PageUp");
		Assert.Equal(2, switcher.WPindex);
		Wait(3.1f);
		Assert.False(Find("MapImage").activeSelf);
		Assert.True(Find("HUDImage").activeSelf);
		Assert.Equal(2, Find<HelicopterFlight>("Player").CurrentPoint);
		Press("PageDown");
		Assert.Equal(0, switcher.WPindex);
		Assert.True(Find("MapImage").activeSelf);
		Press("PageDown");
		Assert.Equal(2, switcher.WPindex);
		Wait(1);
		Assert.Equal("WP3", Find<Text>("WPName").text);
		// Slot 1 is now empty, slot 2 holds 3, and slot 3 still holds 2, so the starting index is
		// 3, taken from the first filled slot.
		foreach (var (slot, wp) in new[] { (1, -1), (2, 3) }) PlayerPrefs.SetInt("Waypoint" + slot, wp);
		Load("BattleScene");
		Frame();
		Assert.Equal(3, Find<WaypointSwitch>("MapImage").WPindex);
	}

	[Fact]
	public void SightControl () {
		Input.SetAxis(1, 0);
		Wait(1);
		// Full right stick turns yaw to about 282 in 1 s and puts the joystick mark at x 90. Yaw
		// stops at 340; full left-down stops at yaw 200 and pitch 40, and full up stops at pitch
		// 2.
		Assert.InRange(Sight.localEulerAngles.y, 281.5f, 282.5f);
		Assert.Equal(90, Find("JoystickPoint").transform.localPosition.x);
		Wait(10);
		Assert.Equal(340, Sight.localEulerAngles.y, 0.01f);
		Input.SetAxis(-1, -1);
		Wait(15);
		Assert.Equal(200, Sight.localEulerAngles.y, 0.01f);
		Assert.Equal(40, Sight.localEulerAngles.x, 0.01f);
		Input.SetAxis(0, 1);
		Wait(5);
		Assert.Equal(2, Sight.localEulerAngles.x, 0.01f);
		Input.SetAxis(0, 0);
		// A touch at x 700 dragged 45 pixels right moves the mark 45 on x, and ending the touch
		// puts it back at 0.
		Input.AddTouch(new Touch { fingerId = 3, phase = TouchPhase.Began, position = new Vector2(700, 100) });
		Input.AddTouch(new Touch { fingerId = 3, phase = TouchPhase.Moved, position = new Vector2(745, 100) });
		Frame();
		Assert.Equal(45, Find("JoystickPoint").transform.localPosition.x, 0.01f);
		Input.AddTouch(new Touch { fingerId = 3, phase = TouchPhase.Ended, position = new Vector2(745, 100) });
		Frame();
		Assert.Equal(0, Find("JoystickPoint").transform.localPosition.x);
		// Pitch 30 toward yaw 270 aims at the ground, so Jump shows the aiming cross.
		Sight.localEulerAngles = new Vector3(30, 270, 0);
		Press("Jump");
		Assert.True(Find("AimingCross").activeSelf);
	}

	[Fact]
	public void Zoom () {
		CameraZoom zoom = Find<CameraZoom>("MainCamera");
		// E narrows fov (20 to 15 to 5) and Q widens it. The corner marks sit 32, 64 and 128 out
		// for the labels x1, x2 and x4, and the camera reaches the new fov within 1 s.
		Press("E");
		Assert.Equal((15, "x2", -64f, 64f), (zoom.fov, Find<Text>("ZoomLabel").text, Find("LT").transform.localPosition.x, Find("LT").transform.localPosition.y));
		Wait(1);
		Assert.Equal(15, Find<Camera>("MainCamera").fieldOfView, 0.1f);
		for (int i = 0; i < 3; i++) Press("E");
		Assert.Equal((5, "x4", 128f, -128f), (zoom.fov, Find<Text>("ZoomLabel").text, Find("RB").transform.localPosition.x, Find("RB").transform.localPosition.y));
		for (int i = 0; i < 4; i++) Press("Q");
		Assert.Equal((20, "x1", -32f), (zoom.fov, Find<Text>("ZoomLabel").text, Find("LB").transform.localPosition.x));
	}

	[Fact]
	public void MissileStrike () {
		Sight.localEulerAngles = new Vector3(30, 270, 0);
		Press("Jump");
		// The clone starts 500 above the cross's Target at ground level 0. Blur is on by the next
		// frame and the cross hides within 1 s. Within 5 s more the missile is destroyed (it tests
		// false) and explosion and remains clones exist.
		GameObject missile = Find("missile(Clone)");
		Vector3 target = Find<AimingCross>("AimingCross").Target;
		Assert.Equal(0, target.y, 0.01f);
		Assert.True((missile.transform.position - target - Vector3.up * 500).magnitude < 0.01f);
		Assert.True(Find("AimingCross").activeSelf);
		Frame();
		Assert.True(Find<UnityStandardAssets.ImageEffects.BlurOptimized>("MainCamera").blurSize > 0);
		Wait(1);
		Assert.False(Find("AimingCross").activeSelf);
		Wait(5);
		Assert.False(missile);
		Assert.True(Exists("explosion(Clone)") && Exists("remains(Clone)"));
	}

	[Fact]
	public void TargetsAndScore () {
		PlayerPrefs.SetInt("TotalScore", 100);
		Load("BattleScene");
		Frame();
		MissionScript mission = Find<MissionScript>("Mission");
		// 3 × (2·1 + 5 + 5 + 15) = 3 × 27 = 81.
		Assert.Equal(3 * (2 * 1 + 5 + 5 + 15), mission.MaxScore);
		GameObject camp = Find("Camp");
		Drop(camp, 8);
		Wait(6);
		// The camp adds 5 to both the mission score and the stored TotalScore (100 + 5 = 105) and
		// swaps its alive child for its dead one. A second Hit on it adds nothing.
		Assert.Equal((5, 1, 105, 1), (mission.TotalScore, mission.CampsKilled, PlayerPrefs.GetInt("TotalScore"), PlayerPrefs.GetInt("CampsKilled")));
		Assert.False(camp.transform.Find("alive").gameObject.activeSelf);
		Assert.True(camp.transform.Find("dead").gameObject.activeSelf);
		Hit(camp);
		Assert.Equal(5, mission.TotalScore);
		Hit(Find("Truck"));
		Hit(Find("GasTruck"));
		Hit(Find("Soldier"));
		Wait(1);
		// The other three hits bring the score to 5 + 5 + 15 + 1 = 26, with one kill of each kind
		// counted.
		Assert.Equal((5 + 5 + 15 + 1, 1, 1, 1), (mission.TotalScore, mission.TrucksKilled, mission.GasTrucksKilled, mission.SoldiersKilled));
		Assert.False(Find("Truck").transform.Find("gun").gameObject.activeSelf);
		Assert.True(Find("GasTruck").transform.Find("dead").gameObject.activeSelf);
		Assert.True(Find<HumanRun>("Soldier").dead);
	}

	[Fact]
	public void EnemyFireAndDamage () {
		OwnDamageScript damage = Find<OwnDamageScript>("Player");
		// After 3 s at 40 above and 100 along z from the gun, health is between 1 and 99, the
		// slider matches it and Flash is shown.
		Player.position = Find("gun").transform.position + new Vector3(0, 40, 100);
		Wait(3);
		Assert.InRange(damage.Health, 1, 99);
		Assert.Equal(damage.Health, Find<Slider>("HealthSlider").value);
		Assert.True(Find("Flash").activeSelf);
		// At zero health the loop steps frames, with no cap, until the level changes.
		damage.Health = 0;
		while (Application.loadedLevelName == "BattleScene") Frame();
		Assert.Equal("SplashSceneAD", Application.loadedLevelName);
	}

	[Fact]
	public void Soldiers () {
		HumanRun man = Find<HumanRun>("Soldier");
		Wait(0.1f);
		// The soldier picks road point 1 or 3 and within 3 s gets more than 8 nearer to it.
		// Touching the truck changes his heading by -30°, and 1.1 s after Die he is dead and
		// pitched to 290.
		Assert.Contains(man.GivenPointId, new[] { 1, 3 });
		float before = (man.TrafNet.AbsPoints[man.GivenPointId] - man.transform.position).magnitude;
		Wait(3);
		Assert.True((man.TrafNet.AbsPoints[man.GivenPointId] - man.transform.position).magnitude < before - 8);
		float heading = man.transform.localEulerAngles.y;
		man.OnCollisionEnter(new Collision { gameObject = Find("Truck") });
		Assert.Equal(Mathf.Repeat(heading - 30, 360), man.transform.localEulerAngles.y, 0.1f);
		man.Die();
		Wait(1.1f);
		Assert.True(man.dead);
		Assert.Equal(290, man.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void ChainedDog () {
		// With the player 200 along z and 60 above the anchor, the dog enters mode 1 and moves
		// more than 9 along z in 2 s. Set 110 out facing back, it drops to mode 0 and comes back
		// to within 101.
		ChaineddogScript dog = Find<ChaineddogScript>("Dog");
		Vector3 anchor = dog.Anchor.position;
		Player.position = anchor + new Vector3(0, 60, 200);
		Frame();
		Assert.Equal(1, dog.Mode);
		Wait(2);
		Assert.True(dog.transform.position.z > anchor.z + 9);
		dog.transform.position = anchor + new Vector3(0, 0, 110);
		dog.transform.eulerAngles = new Vector3(0, 180, 0);
		Frame();
		Assert.Equal(0, dog.Mode);
		Wait(2);
		Assert.True((dog.transform.position - anchor).magnitude < 101);
	}

	[Fact]
	public void FlightHUD () {
		string[] texts = { "HeightText", "RHeightText", "SpeedText", "WPDirectionText", "WPDistanceText", "ModeText" };
		// Checks the six HUD texts joined by spaces, the heading scale offset 45·45/28350 ≈
		// 0.0714, and the own and pitch marks. The mode text changes after 25 s.
		Assert.Equal("360 360Р 000 000° 800 МАРШРУТ", string.Join(" ", texts.Select(n => Find<Text>(n).text)));
		Assert.Equal(45 * 45 / 28350f, Find<RawImage>("HeadingScale").uvRect.x, 0.0001f);
		Assert.Equal(new Vector2(68.6f, -200).ToString(), Find<RectTransform>("OwnMark").anchoredPosition.ToString());
		Assert.Equal(18, Find("PitchSightMark").transform.localPosition.x, 0.01f);
		Wait(25);
		Assert.Equal("АТАКА", Find<Text>("ModeText").text);
	}

	[Fact]
	public void MissionHUD () {
		// In a 10 s mission the first frame shows 00:09 (10 − 1/30 s) and the slider shows 81. A
		// camp hit lowers it to 76 (81 − 5), and when time runs out the game goes to
		// SplashSceneAD.
		PlayerPrefs.SetFloat("MissionTime", 10);
		Load("BattleScene");
		Frame();
		Assert.Equal("00:09", Find<Text>("MissionTimeText").text);
		Assert.False(Find("MissionTimeHighlight").activeSelf);
		Assert.Equal(81, Find<Slider>("MissionSlider").value);
		Hit(Find("Camp"));
		Frame();
		Assert.Equal(76, Find<Slider>("MissionSlider").value);
		Wait(5);
		Assert.True(Find("MissionTimeHighlight").activeSelf);
		Assert.Equal(1, Find<Text>("MissionTimeText").color.a);
		Wait(5);
		Assert.Equal("SplashSceneAD", Application.loadedLevelName);
	}

	[Fact]
	public void Pause () {
		// The hit's score of 5 appears on the pause panel. With timeScale 0 the player does not
		// move for a second, and Pause resumes.
		Hit(Find("Camp"));
		Press("Escape");
		Assert.Equal((false, true, 0f), (Find("HUD").activeSelf, Find("PausePanel").activeSelf, Time.timeScale));
		Vector3 position = Player.position;
		Wait(1);
		Assert.Equal(position, Player.position);
		Assert.Equal("5", (Find("PausePanel").GetComponentInChildren(typeof(Text)) as Text).text);
		Press("Pause");
		Assert.Equal((true, false, 1f), (Find("HUD").activeSelf, Find("PausePanel").activeSelf, Time.timeScale));
		// BackToGame resumes with the HUD shown; BackToMenu plus one frame loads SplashSceneAD.
		Press("Menu");
		Find("PauseMenu").SendMessage("BackToGame", SendMessageOptions.DontRequireReceiver);
		Assert.Equal((true, 1f), (Find("HUD").activeSelf, Time.timeScale));
		Find("PauseMenu").SendMessage("BackToMenu", SendMessageOptions.DontRequireReceiver);
		Frame();
		Assert.Equal("SplashSceneAD", Application.loadedLevelName);
	}

	[Fact]
	public void SliderHandleBlink () {
		GameObject handle = Find("HealthSlider").transform.Find("Handle").gameObject;
		Assert.True(handle.activeSelf);
		// The handle hides after 1.1 s without a change and shows again the frame after health
		// changes.
		Wait(1.1f);
		Assert.False(handle.activeSelf);
		Find<OwnDamageScript>("Player").Health -= 1;
		Frame();
		Assert.True(handle.activeSelf);
	}

	[Fact]
	public void TerrainLoading () {
		// The terrain exists only as an instantiated clone, and a ray from 10 above the origin,
		// straight down for 20 units, hits it.
		Assert.True(Find("Terrain(Clone)").activeInHierarchy);
		Assert.Null(GameObject.Find("Terrain"));
		Assert.True(Physics.Raycast(new Vector3(0, 10, 0), Vector3.down, out RaycastHit hit, 20));
	}

	[Fact]
	public void NearestPointOfANetwork () {
		TrafficNetwork roads = Find<TrafficNetwork>("Roads");
		// A point 5 off on x and z from road point 2 is nearest to point 2. A network with no
		// points answers -1 and Vector3.zero.
		Assert.Equal(2, roads.GetNearestPointIndex(roads.AbsPoints[2] + new Vector3(5, 0, 5)));
		TrafficNetwork empty = Scenes.Make("Empty", null, 0, 0, 0, typeof(TrafficNetwork)).GetComponent<TrafficNetwork>();
		empty.Points = new Vector3[0];
		empty.Lines = new Pair[0];
		Frame();
		Assert.Equal((-1, Vector3.zero), (empty.GetNearestPointIndex(Vector3.up), empty.GetNearestPoint(Vector3.up)));
	}
}
