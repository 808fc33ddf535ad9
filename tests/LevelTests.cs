/*
 * Checks in-level behaviour in the Loading scene, plus the Splash layout: fire button touch
 * handling, the barrel explosion, a delayed blood-splat tween, the looker's facing and the marker
 * setup. Each test starts with Game.Start, moves simulated time forward with Game.Do, and reads
 * component state directly.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// leftButtonVal on this component is the press amount that the tests read.
	/// </summary>
	static ButtonMe Fire () { return GameObject.Find("fireButton").GetComponent<ButtonMe>(); }

	[Fact]
	public void FireButtonRisesWhileTouchedAndFallsWhenReleased () {
		Game.Start("Loading");
		// The width is 120 on a 1280-wide layout, scaled to the real screen width.
		Assert.Equal(120 / 1280f * Screen.width, Game.Gui("fireButton").pixelInset.width, 3);
		var r = Game.Gui("fireButton").GetScreenRect();
		// This point lies one pixel inside the button's lower-left screen corner.
		Input.mousePosition = new Vector3(r.x + 1, r.y + 1, 0);
		Input.held = true;
		Game.Do("wait 0.2");
		// After 0.2 s held the value is 0.1 and the red tint 0.15, and 0.1 s after release they
		// return to 0 and 0.5.
		Assert.Equal(0.1f, Fire().leftButtonVal, 3);
		Assert.Equal(0.15f, Game.Gui("fireButton").color.r, 3);
		Input.held = false;
		Game.Do("wait 0.1");
		Assert.Equal(0, Fire().leftButtonVal, 3);
		Assert.Equal(0.5f, Game.Gui("fireButton").color.r, 3);
		//-- A second finger on the button presses it while the first rests elsewhere
		Input.mousePosition = new Vector3(r.x + r.width + 10, r.y + r.height + 10, 0);
		Input.secondTouch = new Vector3(r.x + 1, r.y + 1, 0);
		Input.held = true;
		Game.Do("wait 0.2");
		Assert.Equal(0.1f, Fire().leftButtonVal, 3);
		Input.held = false;
		Input.secondTouch = null;
		Game.Do("wait 0.1");
		// After a three-second hold the value is 0.95.
		Game.Do("hold fireButton 3");
		Assert.Equal(0.95f, Fire().leftButtonVal, 3);
	}

	[Fact]
	public void BarrelExplodesAndHurtsEnemiesWithin15Metres () {
		Game.Start("Loading");
		Game.Do("shoot Barrel");
		// The explosion appears at once, but the fire only shows up after 0.5 s.
		Assert.True(GameObject.Find("Explosion") && !GameObject.Find("Fire"));
		Assert.False(GameObject.Find("Enemy1") || GameObject.Find("Enemy2"));
		// Enemy3 keeps its full health of 100, while the other two are removed and two WhiteBlood
		// clones are spawned.
		Assert.Equal(100, GameObject.Find("Enemy3").GetComponent<StatusSniper>().health);
		Assert.Equal(2, Engine.objects.FindAll(g => g.name == "WhiteBlood(Clone)").Count);
		Game.Do("wait 0.5");
		Assert.True(GameObject.Find("Fire"));
	}

	[Fact]
	public void BloodSplatGrowsAfterItsDelay () {
		Game.Start("Loading");
		Game.Do("wait 2.4");
		// At 2.4 s the splat still has scale 1, and by 4.6 s it has grown to 160.
		Assert.Equal(1, GameObject.Find("BloodSplat").transform.localScale.x);
		Game.Do("wait 2.2");
		Assert.Equal(160, GameObject.Find("BloodSplat").transform.localScale.x);
	}

	[Fact]
	public void SplashFillsTheScreen () {
		Game.Start("Splash");
		// The background's inset covers the full 1280 by 800 layout.
		Assert.Equal(new Rect(0, 0, 1280, 800), Game.Gui("bg").pixelInset);
	}

	[Fact]
	public void LookerFacesThePlayer () {
		Game.Start("Loading");
		// One frame is enough for the looker to turn.
		Game.Do("wait 0.02");
		var looker = GameObject.Find("Looker").transform;
		Vector3 toPlayer = GameObject.FindWithTag("Player").transform.position - looker.position;
		// The difference between forward and the unit vector toward the player has zero length, so
		// the two point the same way.
		Assert.Equal(0, (looker.forward - toPlayer * (1 / toPlayer.magnitude)).magnitude, 3);
	}

	[Fact]
	public void MarkersHideAtPlayAndTargetPointsDrawInTheEditor () {
		Game.Start("Loading");
		Assert.False(GameObject.Find("Waypoint").GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("Waypoint").GetComponent<Collider>());
		Assert.Null(GameObject.Find("TargetPoint").GetComponent<Collider>());
		Game.Do("gizmos");
		// The gizmos pass logs one ray and two wire spheres, each with its position and colour.
		Assert.True(Game.Logged("DrawRay from (30.00, 2.00, 0.00) along (-0.00, -2.00, -0.00) RGBA(1, 0, 0, 1)"));
		Assert.True(Game.Logged("WireSphere at (30.00, 2.00, 0.00) radius 0.1 RGBA(0, 1, 0, 1)"));
		Assert.True(Game.Logged("WireSphere at (40.00, 2.00, 0.00) radius 0.1 RGBA(1, 0, 0, 1)"));
	}
}
