//-- The host: does Unity's part for the game's scripts. It builds the scenes, runs the frames and passes typed taps; no game logic.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start must run before Do, because it clears the engine, registers the scene builders and creates
/// the kept objects; Main then passes each input line to Do and prints the state with Show.
/// </summary>
public static class Play {
	static GameObject O (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		// The parent is set before the position, so x, y and z stay absolute and are not an offset
		// from the parent.
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}
	//-- A GUITexture at a viewport position
	static GUITexture G (string name, float x = 0, float y = 0, GameObject parent = null) { return O(name, x, y, 0, parent).AddComponent<GUITexture>(); }
	static Texture Tex (string name) { return new Texture { name = name }; }

	//-- Each GUITexture and GUIText field of a screen script gets an object named as the field
	static void Fill (MonoBehaviour script) {
		// GetFields() without flags returns public fields only, and a field of any other type
		// keeps its value; the new objects sit at the origin until At moves them by name.
		foreach (var f in script.GetType().GetFields()) {
			if (f.FieldType == typeof(GUITexture)) f.SetValue(script, G(f.Name));
			if (f.FieldType == typeof(GUIText)) f.SetValue(script, O(f.Name).AddComponent<GUIText>());
		}
	}
	static void At (string name, float x, float y, GameObject parent = null) {
		// Find returns only an active object, and the first one with that name, so each name
		// placed here must be unique in the scene.
		var t = GameObject.Find(name).transform;
		// A null parent detaches the object. The position is set after the parent, so x and y are
		// absolute viewport units: 0.9 becomes 0.9 × 1280 = 1152 px in GetScreenRect.
		t.parent = parent ? parent.transform : null;
		t.position = new Vector3(x, y, 0);
	}
	//-- The buttons of the level complete and level fail screens
	static void Buttons () {
		// These objects were made by the Fill call that runs just before Buttons in both screens.
		At("homeGui", 0.02f, 0.88f); At("facebookGui", 0.9f, 0.85f);
		At("retryGui", 0.2f, 0.1f); At("moreGui", 0.45f, 0.1f); At("playGui", 0.7f, 0.1f);
	}

	static void Scenes () {
		// Load passes each scene's position among these keys to OnLevelWasLoaded, so the order of
		// assignment gives the indexes: Splash 0, Menu 1, Store 2, Loading 3, LevelComplete 4,
		// TryAgain 5, Rank 6.
		Engine.scenes.Clear();
		Engine.scenes["Splash"] = () => O("Splash").AddComponent<SplashLoader>().bg = G("bg");
		Engine.scenes["Menu"] = () => {
			var cam = O("Main Camera", 0, 1, -1);
			// The tag lets Camera.main find this object through FindWithTag.
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			var mc = cam.AddComponent<MenuCam>();
			mc.target1 = O("MenuTarget", 0, 1, 0); mc.target2 = O("RifleTarget", 5, 1, 0); mc.target3 = O("LevelTarget", 10, 1, 0);
			mc.target = mc.target1.transform;
			var m = O("Menu").AddComponent<Menu>();
			Fill(m);
			m.CamObj = cam;
			// These objects were created by Fill(m) above. gunPanel starts at x 1.83, about 2342
			// px, which is past the right edge and fails OnScreen.
			At("title", 0.46f, 0.6f); At("taptoplayGui", 0.56f, 0.2f); At("gunPanel", 1.83f, 0.4f);
			m.UpPanelObj = O("UpPanel");
			At("upPanelGui", 0, 0.86f, m.UpPanelObj); At("backGui", 0.02f, 0.88f, m.UpPanelObj); At("purchaseGunGui", 0.3f, 0.88f, m.UpPanelObj);
			At("settingGui", 0.85f, 0.88f, m.UpPanelObj); At("moneyText", 0.6f, 0.9f, m.UpPanelObj);
			// Moving the panel after placing its children carries them with it. upPanelGui goes
			// from y 0.86 to -0.14, below the screen, because children keep their offset from the
			// parent.
			m.UpPanelObj.transform.position = new Vector3(0, -1, 0);
			m.DiscriptionPanel = O("DiscriptionPanel");
			At("frameDescription", 0.7f, 0.2f, m.DiscriptionPanel); At("GunName", 0.72f, 0.75f, m.DiscriptionPanel);
			At("gunDetailText", 0.72f, 0.6f, m.DiscriptionPanel); At("nextGuiPurchase", 0.88f, 0.05f, m.DiscriptionPanel); At("equipGui", 0.72f, 0.05f, m.DiscriptionPanel);
			// This shifts every child right by 1: frameDescription goes from x 0.7 to 1.7, off
			// screen.
			m.DiscriptionPanel.transform.position = new Vector3(1, 0, 0);
			// There are 11 slots so that a level number indexes its slot directly; slot 0 stays
			// null.
			m.level = new GUITexture[11];
			for (int i = 1; i <= 10; i++) {
				// Five per row, 0.14 apart. For level 7, (7 - 1) % 5 = 1 gives x 0.26, and since 7
				// > 5 the row is y 0.36.
				m.level[i] = G("level" + i, 0.12f + 0.14f * ((i - 1) % 5), i <= 5 ? 0.62f : 0.36f);
				m.level[i].gameObject.SetActive(false);
			}
			//-- Faded in when shown
			foreach (var g in m.level.Skip(1).Append(m.bgSelLevelGui).Append(m.selectLevelGui).Append(m.purchaseGunGui)) g.color = new Color(0.5f, 0.5f, 0.5f, 0);
			// Slots 1 to 5 are filled; slot 0 stays null.
			m.guns = new GameObject[6];
			for (int i = 1; i <= 5; i++) m.guns[i] = O("rifle" + i);
			m.equipTex = Tex("Equip"); m.buyText = Tex("Buy");
			var sound = G("sound", 0.9f, 0.45f);
			// The non-zero inset gives it a tappable area. Its centre is 0.9 × 1280 + 45 = 1197
			// and 0.45 × 800 + 40 = 400.
			sound.pixelInset = new Rect(0, 0, 90, 80);
			var s = sound.gameObject.AddComponent<SoundOnOff>();
			s.onTexture = Tex("SoundOn"); s.OffTexture = Tex("SoundOff");
		};
		Engine.scenes["Store"] = () => {
			Fill(O("Store").AddComponent<StorePage>());
			At("buy1", 0.6f, 0.6f); At("buy2", 0.6f, 0.4f); At("buy3", 0.6f, 0.2f); At("closeGui", 0.9f, 0.85f);
		};
		Engine.scenes["Loading"] = () => {
			G("fireButton", 0.85f, 0.1f).gameObject.AddComponent<ButtonMe>().size = new Vector2(120, 120);
			var gm = O("GameManager");
			gm.AddComponent<GameManager>();
			var barrel = O("Barrel").AddComponent<OnBarrelHit>();
			barrel.GameM = gm;
			barrel.ExplosionObj = O("Explosion"); barrel.ExplosionObj.SetActive(false);
			barrel.FireObj = O("Fire"); barrel.FireObj.SetActive(false);
			// Each enemy gets a Collider so that Physics.OverlapSphere can find it.
			foreach (var e in new[] { O("Enemy1", 5), O("Enemy2", 0, 0, 14), O("Enemy3", 20) }) {
				e.AddComponent<Collider>();
				e.AddComponent<StatusSniper>();
			}
			O("BloodSplat").AddComponent<BlootSplatHandler>();
			O("Looker", 0, 0, -5).AddComponent<TestLookAt>();
			O("Player", 3, 2, 4).tag = "Player";
			var sniper = O("Sniper", 30);
			sniper.AddComponent<AIController>().targetPointHeight = 2;
			var markers = O("Markers", 40);
			// TargetPoint is a child of Sniper and LooseTargetPoint a child of Markers, so each
			// moves with its parent.
			foreach (var p in new[] { O("TargetPoint", 30, 2, 0, sniper), O("LooseTargetPoint", 40, 2, 0, markers) }) {
				p.AddComponent<Collider>();
				p.AddComponent<TargetPointBehaviour>();
			}
			var w = O("Waypoint", 32);
			w.AddComponent<Renderer>(); w.AddComponent<Collider>(); w.AddComponent<WaypointBehaviour>();
			O("PlayerStuff").AddComponent<PlayerStuffController>();
		};
		Engine.scenes["LevelComplete"] = () => { Fill(O("LevelComplete").AddComponent<LevelComplete>()); Buttons(); };
		Engine.scenes["TryAgain"] = () => { Fill(O("LevelFail").AddComponent<LevelFail>()); Buttons(); };
		Engine.scenes["Rank"] = () => {
			var r = O("Rank").AddComponent<RankManager>();
			Fill(r);
			r.boardScoreString = "score";
		};
	}

	//-- Kept across scenes: the ad controller, the banner, the full-screen ad and more games
	static void Kept () {
		// These objects survive scene loads: DontDestroyOnLoad marks them, and Load removes only
		// objects whose root is not marked.
		var ad = O("AdController");
		var ads = ad.AddComponent<JAdsHandler>();
		ad.AddComponent<FbShare>(); ad.AddComponent<UnityAdsController>(); ad.AddComponent<Billing>();
		ads.bigAds = O("FullScreenAd");
		ads.bigAds.AddComponent<FullScreenAd>();
		// x -2 puts the banner left of the screen.
		var banner = G("banner", -2, 0.48f);
		var small = banner.gameObject.AddComponent<SmallAdsHandler>();
		small.packageId = "sniper";
		small.smallBannerTexture = ads.bannerAd = banner.gameObject;
		// As a child of the banner, the close button keeps its offset (0.2, 0.33) and moves with
		// it, and it survives loads through the banner's mark.
		small.closeGui = G("bannerClose", -1.8f, 0.81f, banner.gameObject);
		small.closeGui.gameObject.SetActive(false);
		var more = O("MoreGame");
		more.AddComponent<MoreGameAction>().moreGameUrl = "market://search?q=pub:examplestudio";
		// Only roots need marking, since Load checks Root().keep.
		foreach (var g in new[] { ad, ads.bigAds, banner.gameObject, more }) UnityEngine.Object.DontDestroyOnLoad(g);
	}

	public static void Start (string scene) {
		// Reset empties the object list first, so the kept objects are the only ones before the
		// first scene loads.
		Engine.Reset();
		Scenes();
		Kept();
		Do("load " + scene);
	}

	//-- A millisecond of real time a frame, for the work that the game leaves to other threads
	static void Frames (float seconds) {
		// The count is seconds / deltaTime, rounded: 1 second at 0.02 gives 50 frames, and 0 gives
		// none.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
			Engine.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	static Vector3 Centre (GUITexture g) {
		// The viewport position times the screen size, plus the inset, gives the rectangle; its
		// midpoint is the touch point.
		var r = g.GetScreenRect();
		return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
	}

	static bool OnScreen (GUITexture g) {
		// All four must hold: active, non-zero inset width, visible alpha, and a centre inside the
		// 1280×800 screen.
		return g.gameObject.activeInHierarchy && g.pixelInset.width > 0 && g.color.a > 0 && new Rect(0, 0, Screen.width, Screen.height).Contains(Centre(g));
	}

	//-- A touch at the centre of the named object's GUITexture, held for that long
	static void Touch (string name, float seconds) {
		var g = GameObject.Find(name);
		if (!g || !OnScreen(g.GetComponent<GUITexture>())) {
			Console.WriteLine(name + " is not on screen");
			return;
		}
		// The first frame sees GetMouseButtonDown true, because held is set and wasHeld is not
		// yet. The final frame after release still counts the touch, with phase Ended.
		Input.mousePosition = Centre(g.GetComponent<GUITexture>());
		Input.held = true;
		Engine.Frame();
		Frames(seconds);
		Input.held = false;
		Engine.Frame();
	}

	public static void Do (string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Only the third word is read as seconds, so "hold NAME" without it behaves like tap. The
		// invariant culture makes "1.5" parse everywhere.
		float seconds = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0;
		switch (w[0]) {
			case "tap": Touch(w[1], 0); break;
			case "hold": Touch(w[1], seconds); break;
			case "wait": Frames(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			// LoadLevel only queues the scene. The first Frame runs the old scene and then loads
			// the new one, with Awake and OnLevelWasLoaded; the second runs Start and the first
			// Update.
			case "load": Application.LoadLevel(w[1]); Engine.Frame(); Engine.Frame(); break;
			case "shoot":
				// A temporary bullet is handed straight to the named object's first
				// AS_BulletHiter, or a subclass of it. The Frame that follows removes the queued
				// bullet.
				var bullet = O("Bullet").AddComponent<AS_Bullet>();
				GameObject.Find(w[1]).GetComponent<AS_BulletHiter>().OnHit(new RaycastHit(), bullet);
				UnityEngine.Object.Destroy(bullet.gameObject);
				Engine.Frame();
				break;
			case "show":
				var t = GameObject.Find(w[1]).transform;
				Console.WriteLine(w[1] + ": position " + t.position + ", scale " + t.localScale + ", rotation " + t.eulerAngles
					+ (t.GetComponent<Renderer>() != null ? ", renderer " + (t.GetComponent<Renderer>().enabled ? "on" : "off") : "") + (t.GetComponent<Collider>() != null ? ", collider" : ""));
				// Only the first MonoBehaviour on the object is read, and only the fields its own
				// class declares.
				var script = t.GetComponent<MonoBehaviour>();
				foreach (var f in script != null ? script.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly) : new System.Reflection.FieldInfo[0]) {
					var v = f.GetValue(script);
					// Unity objects print by name. Vectors, arrays and other structs are skipped,
					// while a null field prints as empty.
					if (v is UnityEngine.Object o) v = o.name;
					if (v == null || v is string || v.GetType().IsPrimitive) Console.WriteLine("  " + f.Name + " = " + v);
				}
				break;
			case "gizmos":
				// isPlaying reads false only while OnDrawGizmos runs, and only on active objects.
				Application.isPlaying = false;
				Engine.Broadcast("OnDrawGizmos");
				Application.isPlaying = true;
				break;
			default: Console.WriteLine("commands: tap NAME, hold NAME SECONDS, shoot NAME, wait SECONDS, load SCENE, gizmos, show NAME"); break;
		}
	}

	//-- The game's log lines, the scene's name and every active GUIText's text
	static void Show () {
		// Debug.Log takes the same lock, so lines logged from other threads are not lost while
		// this reads and clears the list.
		lock (Debug.lines) {
			foreach (var l in Debug.lines) Console.WriteLine("log: " + l);
			Debug.lines.Clear();
		}
		Console.WriteLine("scene: " + Application.loadedLevelName);
		if (Camera.main) Console.WriteLine("camera: " + Camera.main.transform.position);
		Console.WriteLine("objects: " + string.Join(" ", Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<GUITexture>() == null && g.GetComponent<GUIText>() == null).Select(g => g.name)));
		Console.WriteLine("on screen: " + string.Join(" ", Engine.objects.Where(g => g.GetComponent<GUITexture>() != null && OnScreen(g.GetComponent<GUITexture>())).Select(g => g.name)));
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<GUIText>() != null)) {
			// + "" turns a null text into empty, and newlines become " | " so each text stays on
			// one line.
			Console.WriteLine("  " + g.name + ": " + (g.GetComponent<GUIText>().text + "").Replace("\n", " | "));
		}
	}

	public static void Main (string[] args) {
		// With no argument the host starts at Menu; the loop ends at the end of input.
		Start(args.Length > 0 ? args[0] : "Menu");
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Do(line);
			Show();
		}
	}
}
