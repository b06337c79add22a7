// The host's part of Unity: each scene's objects built in code, with the names and fields that the scripts look up
// or are handed, as the scene would have them. Art is blank placeholders; nothing of the game's logic is here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes {

	/// <summary>
	/// An unlisted scene name builds nothing and leaves the scene empty. The two splash names share
	/// one builder and differ only in whether the loader gets the ad script.
	/// </summary>
	public static void Build (string level) {
		switch (level) {
		case "SplashScene": Splash(false); break;
		case "SplashSceneAD": Splash(true); break;
		case "MainMenu": Menu(); break;
		case "BattleScene": Battle(); break;
		}
	}

	// An object with these components under that parent, at that local position.
	public static GameObject Make (string name, GameObject parent, float x, float y, float z, params Type[] types) {
		// The GameObject constructor adds the given components and enters the object in the scene.
		// Parenting comes before the position, so x, y and z are read in the parent's space; with
		// no parent they are world coordinates.
		var g = new GameObject(name, types);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A UI object, placed in screen points.
	public static GameObject UI (string name, GameObject parent, float x, float y, params Type[] types) {
		// RectTransform goes first in the type list, so the new object gets it as its transform
		// instead of a plain Transform; z is always 0.
		return Make(name, parent, x, y, 0, types.Prepend(typeof(RectTransform)).ToArray());
	}

	static T C<T> (GameObject g) { return g.GetComponent<T>(); }

	// The statistics Texts that the menu and the pause panel show.
	static readonly string[] texts = { "ScoreText", "CampsKilledText", "SoldjersKilledText", "GasTrucksKilledText", "TrucksKilledText" };

	/// <summary>
	/// Both images sit at 400, 240, the middle of the 800 by 480 screen, with no parent. The loader
	/// is handed them directly rather than finding them by name.
	/// </summary>
	static void Splash (bool ad) {
		RawImage logo = C<RawImage>(UI("LogoImage", null, 400, 240, typeof(RawImage)));
		logo.color = new Color(1, 1, 1, 0);
		RawImage bg = C<RawImage>(UI("BackgroundImage", null, 400, 240, typeof(RawImage)));
		bg.color = Color.black;
		if (ad) {
			// Both scripts sit on one object, so loader.ads points to the ad component beside the
			// loader.
			GameObject g = Make("Loader", null, 0, 0, 0, typeof(LoaderADScript), typeof(UnityADScriptCS));
			LoaderADScript loader = C<LoaderADScript>(g);
			loader.LogoImage = logo; loader.BgImage = bg; loader.ads = C<UnityADScriptCS>(g);
		} else {
			LoaderScript loader = C<LoaderScript>(Make("Loader", null, 0, 0, 0, typeof(LoaderScript)));
			loader.LogoImage = logo; loader.BgImage = bg;
		}
	}

	// Waypoint i on the ground, and its toggle on a map as OwnMarkIndication scales the world.
	public static Vector3 Ground (int i) { return new Vector3(2000 + i % 7 * 3200, 0, 2000 + i / 7 * 3200); }

	/// <summary>
	/// Makes 21 toggles, Waypoint1 to Waypoint21, each with a WP label and a background image;
	/// index i in the array is waypoint i + 1, the same index that Ground uses.
	/// </summary>
	static Toggle[] Waypoints (GameObject map) {
		var toggles = new Toggle[21];
		for (int i = 0; i < 21; i++) {
			// For i = 8, Ground gives (5200, 0, 5200), so the toggle sits at 20 + 5200 × 0.0243 =
			// 146.36 across and -230 + 5200 × 0.025 = -100 up.
			GameObject t = UI("Waypoint" + (i + 1), map, 20 + Ground(i).x * 0.0243f, -230 + Ground(i).z * 0.025f, typeof(Toggle));
			C<Text>(UI("Label", t, 0, 12, typeof(Text))).text = "WP" + (i + 1);
			UI("Background", t, 0, 0, typeof(Image));
			toggles[i] = C<Toggle>(t);
		}
		return toggles;
	}

	/// <summary>
	/// The map's WaypointsListEdit and the StatisticsInMenuIndication are wired to one toggle
	/// array; no field is set to the five statistics Texts.
	/// </summary>
	static void Menu () {
		GameObject canvas = UI("Canvas", null, 0, 0, typeof(CanvasScaler), typeof(CanvasScalerScript));
		UI("BackgroundImage", canvas, 400, 240, typeof(RawImage));
		UI("WaitIconImage", canvas, 400, 240, typeof(RawImage));
		GameObject map = UI("MapImage", canvas, 130, 420, typeof(RawImage), typeof(WaypointsListEdit));
		WaypointsListEdit list = C<WaypointsListEdit>(map);
		list.wptoggles = Waypoints(map);
		// Six entries, the first 0 and the rest -1, one for each of the six Slot texts built next.
		list.wpnums = new[] { 0, -1, -1, -1, -1, -1 };
		// Slot1 to Slot6 step down 30 points from 410 to 260, so Slot5 at 290 and Slot6 at 260
		// line up with the two slot images made below.
		list.wpselected = Enumerable.Range(1, 6).Select(i => C<Text>(UI("Slot" + i, canvas, 720, 440 - i * 30, typeof(Text)))).ToArray();
		list.MissionTimeText = C<Text>(UI("MissionTimeText", canvas, 720, 220, typeof(Text)));
		list.routelineMat = new Material();

		StatisticsInMenuIndication stats = C<StatisticsInMenuIndication>(Make("Statistics", canvas, 0, 0, 0, typeof(StatisticsInMenuIndication)));
		// The same array object as the list's, not a copy, so both scripts see the same toggles.
		stats.wptoggles = list.wptoggles;
		stats.WaypointsList = list;
		stats.wpslot5 = C<Image>(UI("Slot5Image", canvas, 720, 290, typeof(Image)));
		stats.wpslot6 = C<Image>(UI("Slot6Image", canvas, 720, 260, typeof(Image)));
		stats.wpslot5.color = stats.wpslot6.color = new Color(1, 1, 1, 0.3f);
		for (int i = 0; i < texts.Length; i++) UI(texts[i], canvas, 80, 200 - i * 25, typeof(Text));
		UI("RankImage", canvas, 80, 260, typeof(RawImage));
		C<Slider>(UI("NextRankSlider", canvas, 80, 230, typeof(Slider))).maxValue = 250;
		UI("StartButton", canvas, 720, 40, typeof(Image), typeof(ButtonBlink), typeof(StartGameCommand));
		UI("ExitButton", canvas, 80, 40, typeof(Image), typeof(ExitCommand));
	}

	/// <summary>
	/// Puts the caller's script types first, then Destroyable, Rigidbody and BoxCollider, all on
	/// layer 9 like the terrain. Local y -60 under a waypoint at world y 60 puts the object at y 0.
	/// Raising the collider centre by half the height makes the box stand on that point: a size y
	/// of 8 gives a box from 0 to 8.
	/// </summary>
	static GameObject Target (string name, GameObject parent, float x, float z, Vector3 size, params Type[] types) {
		GameObject g = Make(name, parent, x, -60, z, types.Concat(new[] { typeof(Destroyable), typeof(Rigidbody), typeof(BoxCollider) }).ToArray());
		g.layer = 9;
		C<BoxCollider>(g).size = size;
		C<BoxCollider>(g).center = new Vector3(0, size.y / 2, 0);
		return g;
	}

	// Alive, dead and death parts of a destructible target.
	static GameObject[] Parts (GameObject g, params string[] names) {
		// Makes one child per name at the object's origin and switches off the last two, so the
		// earlier parts start visible. It needs at least two names.
		GameObject[] parts = names.Select(n => Make(n, g, 0, 0, 0)).ToArray();
		parts[parts.Length - 1].SetActive(false);
		parts[parts.Length - 2].SetActive(false);
		return parts;
	}

	/// <summary>
	/// Fills one waypoint with a camp, a gun truck, a gas truck, a square road with two soldiers
	/// and a chained dog. Each destructible counts as one of its kind in Destroyable, and the dog
	/// is given no count.
	/// </summary>
	static void Targets (GameObject wp) {
		GameObject camp = Target("Camp", wp, -100, 50, new Vector3(20, 8, 20), typeof(CampDestruction));
		C<Destroyable>(camp).CampsCount = 1;
		GameObject[] p = Parts(camp, "alive", "dead", "death");
		CampDestruction cd = C<CampDestruction>(camp);
		cd.alive = p[0]; cd.dead = p[1]; cd.death = p[2];

		GameObject truck = Target("Truck", wp, 100, -50, new Vector3(3, 3, 8), typeof(TruckDestruction));
		C<Destroyable>(truck).TrucksCount = 1;
		p = Parts(truck, "gun", "truck", "dead", "death");
		TruckDestruction td = C<TruckDestruction>(truck);
		td.gun = p[0]; td.truck = p[1]; td.dead = p[2]; td.death = p[3];
		SimpleMGunScript gun = p[0].AddComponent<SimpleMGunScript>();
		p[0].transform.localPosition = new Vector3(0, 3, 0);
		gun.initialpoint = Make("Muzzle", p[0], 0, 0, 2).transform;
		gun.flash = Make("Flash", p[0], 0, 0, 2);
		gun.flash.SetActive(false);
		// The shell template is kept switched off under the gun rather than taken out of the scene
		// with Engine.Prefab, as the battle's missile is.
		gun.originalmsl = Make("Shell", p[0], 0, 0, 0, typeof(ShellFlight), typeof(Rigidbody), typeof(BoxCollider));
		gun.originalmsl.SetActive(false);
		C<ShellFlight>(gun.originalmsl).V = 150;
		C<ShellFlight>(gun.originalmsl).Lifetime = 3;

		GameObject gas = Target("GasTruck", wp, 80, 80, new Vector3(3, 3, 8), typeof(GasTruckDestruction));
		C<Destroyable>(gas).GasTrucksCount = 1;
		p = Parts(gas, "alive", "dead", "death");
		GasTruckDestruction gd = C<GasTruckDestruction>(gas);
		gd.alive = p[0]; gd.dead = p[1]; gd.death = p[2];

		TrafficNetwork roads = C<TrafficNetwork>(Make("Roads", wp, 0, -60, 0, typeof(TrafficNetwork)));
		// A square of side 80 at ground level around the waypoint. Lines join point i to (i + 1) %
		// 4, so i = 3 joins back to 0 and closes the loop.
		roads.Points = new[] { new Vector3(-40, 0, -40), new Vector3(40, 0, -40), new Vector3(40, 0, 40), new Vector3(-40, 0, 40) };
		roads.Lines = Enumerable.Range(0, 4).Select(i => new Pair { A = i, B = (i + 1) % 4 }).ToArray();
		for (int i = 0; i < 2; i++) {
			GameObject man = Target("Soldier", wp, -40 + 80 * i, -40, new Vector3(1, 2, 1), typeof(HumanRun));
			C<Destroyable>(man).SoldiersCount = 1;
			C<Rigidbody>(man).isKinematic = true;
			HumanRun run = C<HumanRun>(man);
			run.TrafNet = roads;
			run.lhand = Make("lhand", man, -0.3f, 1.4f, 0); run.rhand = Make("rhand", man, 0.3f, 1.4f, 0);
			run.lleg = Make("lleg", man, -0.15f, 0.9f, 0); run.rleg = Make("rleg", man, 0.15f, 0.9f, 0);
		}

		GameObject dog = Target("Dog", wp, -50, -100, new Vector3(1, 1, 2), typeof(ChaineddogScript));
		C<Rigidbody>(dog).isKinematic = true;
		// The anchor is a child of the waypoint, not of the dog, at the dog's x and z, so it does
		// not move when the dog moves.
		C<ChaineddogScript>(dog).Anchor = Make("DogAnchor", wp, -50, -60, -100).transform;
	}

	/// <summary>
	/// The terrain and missile templates are taken out of the scene with Engine.Prefab and handed
	/// to the scripts that copy them. Targets go only to the first three of 21 waypoints. The HUD,
	/// map and pause panel are wired to the player's scripts and camera.
	/// </summary>
	static void Battle () {
		Make("Mission", null, 0, 0, 0, typeof(MissionScript));
		GameObject terrain = Engine.Prefab(Make("Terrain", null, 0, 0, 0, typeof(BoxCollider)));
		terrain.layer = 9;
		// A slab 60000 by 60000 and 0.2 thick; a centre of -0.1 puts its top at y 0, where the
		// targets stand.
		C<BoxCollider>(terrain).size = new Vector3(60000, 0.2f, 60000);
		C<BoxCollider>(terrain).center = new Vector3(0, -0.1f, 0);
		C<TerrainLoading>(Make("TerrainLoader", null, 0, 0, 0, typeof(TerrainLoading))).TerrainPrefab = terrain;

		var wps = new Transform[21];
		for (int i = 0; i < 21; i++) {
			// Height 60 here, so targets made at local y -60 land on y 0; only WP1 to WP3 get
			// targets.
			GameObject wp = Make("WP" + (i + 1), null, Ground(i).x, 60, Ground(i).z);
			if (i < 3) Targets(wp);
			wps[i] = wp.transform;
		}

		GameObject player = Make("Player", null, 0, 0, 0, typeof(HelicopterFlight), typeof(Shooting), typeof(OwnDamageScript), typeof(BoxCollider));
		C<BoxCollider>(player).size = new Vector3(10, 4, 14);
		C<HelicopterFlight>(player).TargetPoints = wps;
		C<OwnDamageScript>(player).soundeffect = Engine.Prefab(Make("HitSound", null, 0, 0, 0));
		GameObject missile = Engine.Prefab(Make("missile", null, 0, 0, 0, typeof(MissileScript), typeof(Rigidbody), typeof(BoxCollider)));
		C<BoxCollider>(missile).size = new Vector3(1, 4, 1);
		C<MissileScript>(missile).originalgexpl = Engine.Prefab(Make("explosion", null, 0, 0, 0));
		C<MissileScript>(missile).originalremains = Engine.Prefab(Make("remains", null, 0, 0, 0, typeof(BoxCollider)));
		C<Shooting>(player).originalmissile = missile;

		GameObject cam = Make("MainCamera", player, 0, -2, 2, typeof(Camera), typeof(CameraZoom), typeof(CameraRotation), typeof(CameraShootingEffect), typeof(BlurOptimized));
		cam.tag = "MainCamera";
		cam.transform.localEulerAngles = new Vector3(12, 270, 0);

		GameObject hud = UI("HUD", null, 0, 0, typeof(CanvasScaler), typeof(CanvasScalerScript));
		HeadingScale heading = C<HeadingScale>(UI("HeadingScale", hud, 400, 450, typeof(RawImage), typeof(HeadingScale)));
		heading.SightMark = C<RawImage>(UI("HeadingSightMark", heading.gameObject, 0, -10, typeof(RawImage)));
		heading.TargetMark = C<RawImage>(UI("HeadingTargetMark", heading.gameObject, 0, 10, typeof(RawImage)));
		PitchScale pitch = C<PitchScale>(UI("PitchScale", hud, 30, 240, typeof(RawImage), typeof(PitchScale)));
		pitch.SightMark = C<RawImage>(UI("PitchSightMark", pitch.gameObject, 0, 0, typeof(RawImage)));
		UI("HeightText", hud, 100, 400, typeof(Text), typeof(HeightIndic));
		UI("RHeightText", hud, 100, 375, typeof(Text), typeof(RHeightIndic));
		UI("SpeedText", hud, 100, 350, typeof(Text), typeof(VIndic));
		C<WPDirectionIndic>(UI("WPDirectionText", hud, 700, 400, typeof(Text), typeof(WPDirectionIndic))).hdgscale = heading;
		UI("WPDistanceText", hud, 700, 375, typeof(Text), typeof(WPDistanceIndic));
		GameObject cross = UI("AimingCross", hud, 400, 240, typeof(RawImage), typeof(AimingCross));
		cross.SetActive(false);
		C<Shooting>(player).ACross = cross;
		C<ModeIndic>(UI("ModeText", hud, 400, 60, typeof(Text), typeof(ModeIndic))).AimingCross = cross;
		// Two sliders are built alike, at x 250 and 550, each with its own script type. The
		// foreach variable is fresh on each pass, so every listener calls ShowHandle on its own
		// slider.
		foreach (var (name, x, script) in new[] { ("MissionSlider", 250, typeof(MissionSliderScript)), ("HealthSlider", 550, typeof(HealthSliderScript)) }) {
			GameObject s = UI(name, hud, x, 20, typeof(Slider), script, typeof(SliderHandleBlink));
			C<Slider>(s).handleRect = C<RectTransform>(UI("Handle", s, 0, 0, typeof(Image)));
			C<Slider>(s).onValueChanged.AddListener(v => C<SliderHandleBlink>(s).ShowHandle());
		}
		MissionTimeIndicator time = C<MissionTimeIndicator>(UI("MissionTimeText", hud, 400, 20, typeof(Text), typeof(MissionTimeIndicator)));
		time.highlight = UI("MissionTimeHighlight", time.gameObject, 0, 0, typeof(Image));
		HUDZoomIndication zoom = C<HUDZoomIndication>(UI("ZoomIndicator", hud, 400, 240, typeof(HUDZoomIndication)));
		zoom.LT = C<RawImage>(UI("LT", zoom.gameObject, 0, 0, typeof(RawImage))); zoom.RT = C<RawImage>(UI("RT", zoom.gameObject, 0, 0, typeof(RawImage)));
		zoom.LB = C<RawImage>(UI("LB", zoom.gameObject, 0, 0, typeof(RawImage))); zoom.RB = C<RawImage>(UI("RB", zoom.gameObject, 0, 0, typeof(RawImage)));
		CameraZoom camZoom = C<CameraZoom>(cam);
		camZoom.HUD = zoom;
		camZoom.ZoomLabel = C<Text>(UI("ZoomLabel", hud, 470, 170, typeof(Text)));
		camZoom.ZoomLabel.text = "x1";
		CameraRotation rotation = C<CameraRotation>(cam);
		rotation.CanvasScaler = C<CanvasScaler>(hud);
		rotation.JoystickPanel = C<RawImage>(UI("JoystickPanel", hud, 700, 100, typeof(RawImage)));
		rotation.JoystickPoint = C<RawImage>(UI("JoystickPoint", rotation.JoystickPanel.gameObject, 0, 0, typeof(RawImage)));
		GameObject hudImage = UI("HUDImage", hud, 400, 240, typeof(RawImage));

		GameObject map = UI("MapImage", hud, 130, 420, typeof(RawImage), typeof(WaypointSwitch), typeof(MapRepresent));
		UI("WPName", map, 300, 20, typeof(Text));
		UI("OwnMark", map, 0, 0, typeof(RawImage), typeof(OwnMarkIndication));
		WaypointSwitch wpswitch = C<WaypointSwitch>(map);
		// Same toggle layout as the menu's map, so index i again matches wps[i].
		wpswitch.wptoggles = Waypoints(map);
		wpswitch.MapImage = map;
		wpswitch.HUDImage = hudImage;
		rotation.WPSwitch = wpswitch;
		C<MapRepresent>(map).wps = wpswitch;
		C<MapRepresent>(map).routelineMat = new Material();

		// The pause panel sits under its own canvas, apart from the HUD. It reuses the menu's five
		// statistic names, from y 60 down to -40.
		GameObject panel = UI("PausePanel", UI("PauseCanvas", null, 0, 0, typeof(CanvasScaler), typeof(CanvasScalerScript)), 400, 240, typeof(StatisticsInPauseIndication));
		for (int i = 0; i < texts.Length; i++) UI(texts[i], panel, 0, 60 - i * 25, typeof(Text));
		panel.SetActive(false);
		// A top-level object, so it stays active while the panel it is given starts switched off.
		GamePauseMenu pause = C<GamePauseMenu>(Make("PauseMenu", null, 0, 0, 0, typeof(GamePauseMenu)));
		pause.MainCanvas = hud;
		pause.PausePanel = panel;
	}
}
