using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//-- Each test starts from a fresh install: its own PlayerPrefs file and Parse store, nobody signed in
public static class Game {
	static Game () {
		//-- The test's own thread is one of the pool's: the game's Parse callbacks need others at once
		System.Threading.ThreadPool.SetMinThreads(8, 8);
		Proxy.Start();
	}

	public static void Fresh () {
		string dir = Directory.CreateTempSubdirectory("game-test").FullName;
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "PlayerPrefs.txt"));
		Environment.SetEnvironmentVariable("PARSE_STORE", Path.Combine(dir, "parse-store.json"));
		Environment.SetEnvironmentVariable("PARSE_USER", null);
		Proxy.feed = null;
		Input.secondTouch = null;
		FB.IsLoggedIn = FB.loginCancel = false;
		FB.loginError = null;
		FB.feedText = "{\"request\":\"1\"}";
		Advertisement.isInitialized = false;
		Advertisement.result = ShowResult.Finished;
		MoreGameAction.ismoreGameShowing = false;
	}

	public static void Start (string scene) {
		Fresh();
		Play.Start(scene);
	}

	public static string Text (string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }
	public static bool Logged (string line) { lock (Debug.lines) return Debug.lines.Contains(line); }
	public static GUITexture Gui (string name) { return GameObject.Find(name).GetComponent<GUITexture>(); }
	//-- Runs frames until the work that the game left to other threads is done
	public static void Until (Func<bool> done) {
		for (int i = 0; i < 500 && !done(); i++) Play.Do("wait 0.02");
	}
	public static void Do (params string[] commands) { foreach (var c in commands) Play.Do(c); }
}
