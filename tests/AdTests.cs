/*
 * Exercises the game's ad paths: the cross-promotion banner that the proxy's feed drives, the
 * full-screen ad on result screens, rewarded videos and purchases in the Store. Each test resets
 * state with Game.Fresh, either directly or through Game.Start, then loads a scene, steps frames
 * with Game.Do, and checks banner positions, textures, log lines and PlayerPrefs. Feed sets
 * Proxy.feed before the scene starts so that the game's fetch sees it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests {
	/// <summary>
	/// Tests compare this x against two positions to three decimals: -0.0105 when the banner is
	/// shown and -2 when it has slid out.
	/// </summary>
	static float BannerX () { return GameObject.Find("banner").transform.position.x; }

	//-- The studio's feed names that app's banner; this app is "sniper"
	static void Feed (string appId, string shouldShow) {
		// Fresh must run first because it resets Proxy.feed to null and would wipe a feed set
		// before it.
		Game.Fresh();
		// With a null appId the feed stays null, so the proxy answers the feed request with 404
		// and no banner is fetched.
		if (appId != null) Proxy.feed = "<GameName><bigAdToShow appName=\"Other\" appId=\"" + appId + "\"/><sniper shouldShow=\"" + shouldShow + "\"/></GameName>";
		Play.Start("Menu");
		// Polls for up to 500 frames of 0.02 s, about 10 s, until the close button exists or "Show
		// Other" is logged, whichever comes first.
		Game.Until(() => GameObject.Find("bannerClose") || Game.Logged("Show Other"));
	}

	[Fact]
	public void AnotherAppsBannerIsLoadedShownAndOpensItsStorePage () {
		Feed("othergame", "true");
		// The loaded texture's name is the banner URL built from the appId; the proxy serves
		// placeholder bytes for any path ending in Banner.jpg.
		Assert.Equal("https://examplestudio.example/allurl-mg/othergameBanner.jpg", Game.Gui("banner").texture.name);
		Game.Do("load LevelComplete", "wait 1.5");
		Assert.Equal(-0.0105f, BannerX(), 3);
		Game.Do("tap banner");
		Assert.True(Game.Logged("OpenURL market://details?id=com.examplestudio.othergame"));
		// Ten seconds is well past the slide, so the banner is back at -2 after the tap.
		Game.Do("wait 10");
		Assert.Equal(-2, BannerX(), 3);
	}

	[Fact]
	public void BannerSlidesOutOnCloseAndOnASceneLoadButTryAgain () {
		Feed("othergame", "true");
		// Closing slides the banner out within a second and opens no store page.
		Game.Do("load LevelComplete", "wait 1.5", "tap bannerClose", "wait 1");
		Assert.Equal(-2, BannerX(), 3);
		Assert.False(Game.Logged("OpenURL market://details?id=com.examplestudio.othergame"));
		// On TryAgain the banner is still at its shown x 0.3 s after the load, but loading Store
		// slides it out.
		Game.Do("load LevelComplete", "wait 1.5", "load TryAgain", "wait 0.3");
		Assert.Equal(-0.0105f, BannerX(), 3);
		Game.Do("load Store", "wait 1");
		Assert.Equal(-2, BannerX(), 3);
	}

	[Theory]
	[InlineData("sniper", "true")]
	[InlineData("othergame", "false")]
	[InlineData(null, null)]
	public void BannerStaysHiddenForThisAppOrWhenNotToShowOrUnfetched (string appId, string shouldShow) {
		// The three cases are a feed that names this app, a shouldShow of false, and no feed at
		// all.
		Feed(appId, shouldShow);
		Game.Do("wait 1");
		Assert.False(GameObject.Find("bannerClose"));
		Assert.Null(Game.Gui("banner").texture);
	}

	[Fact]
	public void ScreensRequestTheFullScreenAdAndTheBanner () {
		Game.Start("LevelComplete");
		Game.Do("wait 1.5");
		Assert.True(Game.Logged("Full-screen ad shown"));
		// The banner reaches its shown x here even though Game.Start leaves the feed null.
		Assert.Equal(-0.0105f, BannerX(), 3);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
	}

	[Fact]
	public void FinishedVideoPaysOnceTheServiceIsReady () {
		Game.Start("Store");
		Game.Do("tap buy3");
		// The first tap only brings the ad service up, so the balance stays 0.
		Assert.True(Advertisement.isInitialized);
		Assert.Equal(0, PlayerPrefs.GetInt("TotalAmount"));
		// The second tap plays a video, which reports Finished because Fresh set that result, and
		// it pays 1000.
		Game.Do("tap buy3");
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalAmount"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void SkippedOrFailedVideoPaysNothing (ShowResult result) {
		Game.Start("Store");
		// This is set after Game.Start because Fresh resets the result to Finished.
		Advertisement.result = result;
		Game.Do("tap buy3", "tap buy3");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalAmount"));
	}

	[Fact]
	public void StorePurchasesAreAnsweredUnpaid () {
		Game.Fresh();
		// The balance is set between Fresh and Play.Start so that the scene reads 50 when it
		// loads.
		PlayerPrefs.SetInt("TotalAmount", 50);
		Play.Start("Store");
		Game.Do("tap buy1", "tap buy2");
		Assert.True(Game.Logged("Purchase not made: no ads"));
		Assert.True(Game.Logged("Purchase not made: money pack"));
		Assert.Equal(50, PlayerPrefs.GetInt("TotalAmount"));
		GameObject.Find("Store").SendMessage("DisableStore");
		Assert.False(GameObject.Find("Store"));
	}

	[Fact]
	public void StoreIgnoresTapsWhileAnOverlayIsUp () {
		Game.Start("Store");
		// While an active object named LoginObj exists, taps are ignored, and the shown more-games
		// flag blocks them after the overlay is deactivated.
		var login = new GameObject("LoginObj");
		Game.Do("tap buy1");
		Assert.False(Game.Logged("Purchase not made: no ads"));
		login.SetActive(false);
		MoreGameAction.ismoreGameShowing = true;
		Game.Do("tap buy1");
		Assert.False(Game.Logged("Purchase not made: no ads"));
	}
}
