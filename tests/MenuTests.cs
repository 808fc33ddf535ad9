/*
 * Drives the Menu scene: camera and panel slides between pages, cycling through rifles, buying
 * rifles from the saved balance, unlocked contracts, and the sound toggle. Tests that need saved
 * values call Game.Fresh, set PlayerPrefs, then call Play.Start so that the scene reads those
 * values when it loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Returns a world position, used to check where panels have slid.
	/// </summary>
	static Vector3 At (string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void NavigationGoesForwardAndBackStepByStep () {
		Game.Start("Menu");
		Game.Do("tap taptoplayGui", "wait 1");
		// Within one second of tap-to-play the camera reaches x 5, the gun panel reaches 0.01, and
		// the tap-to-play button has moved past x 1.
		Assert.Equal(5, Camera.main.transform.position.x, 2);
		Assert.Equal(0.01f, At("gunPanel").x, 3);
		Assert.True(At("taptoplayGui").x > 1);
		Game.Do("tap nextGuiPurchase", "wait 2");
		// On the contracts page the level1 button is at alpha 0.5 and the gun panel has moved to
		// 1.83.
		Assert.Equal(0.5f, Game.Gui("level1").color.a, 3);
		Assert.Equal(1.83f, At("gunPanel").x, 3);
		// Each back tap undoes exactly one step: first the contracts page, then the gun page.
		Game.Do("tap backGui", "wait 1");
		Assert.Equal(0.01f, At("gunPanel").x, 3);
		Assert.Equal(0, Game.Gui("level1").color.a, 3);
		Game.Do("tap backGui", "wait 1");
		Assert.Equal(0, Camera.main.transform.position.x, 2);
		Assert.Equal(0.56f, At("taptoplayGui").x, 3);
	}

	[Fact]
	public void RiflesCycleAndFiveWrapsToOne () {
		Game.Start("Menu");
		Game.Do("tap taptoplayGui", "wait 1");
		Assert.Equal("AI L96", Game.Text("GunName"));
		Assert.Equal("Equip", Game.Gui("equipGui").texture.name);
		Game.Do("tap gunPanel");
		Assert.Equal("L115 A3", Game.Text("GunName"));
		Assert.Contains("1,400 m", Game.Text("gunDetailText"));
		Assert.Equal("Buy", Game.Gui("equipGui").texture.name);
		Assert.True(GameObject.Find("rifle2") && !GameObject.Find("rifle1"));
		// Counting the earlier tap, five taps bring the list from rifle 1 back round to rifle 1.
		Game.Do("tap gunPanel", "tap gunPanel", "tap gunPanel", "tap gunPanel");
		Assert.Equal("AI L96", Game.Text("GunName"));
	}

	//-- Shows rifle 2 (10000) with that balance, and taps its button
	static void BuySecondRifle (int balance) {
		Game.Fresh();
		PlayerPrefs.SetInt("TotalAmount", balance);
		Play.Start("Menu");
		Game.Do("tap taptoplayGui", "wait 1", "tap gunPanel", "tap equipGui");
	}

	[Fact]
	public void RifleIsBoughtWhenTheBalanceCoversIt () {
		BuySecondRifle(12000);
		// 12000 minus the 10000 price leaves 2000, which is saved and shown.
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalAmount"));
		Assert.Equal("true", PlayerPrefs.GetString("isGunPurchase2"));
		Assert.Equal("Equip", Game.Gui("equipGui").texture.name);
		Assert.Equal("2000", Game.Text("moneyText"));
		// Equipping a rifle that is already owned charges nothing.
		Game.Do("tap equipGui");
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalAmount"));
	}

	[Fact]
	public void RifleIsNotBoughtShortOfMoney () {
		// The balance is one short of the price, so nothing changes.
		BuySecondRifle(9999);
		Assert.Equal(9999, PlayerPrefs.GetInt("TotalAmount"));
		Assert.Equal("Buy", Game.Gui("equipGui").texture.name);
	}

	[Fact]
	public void UnlockedContractsAreShownAndATapLoadsIt () {
		Game.Fresh();
		PlayerPrefs.SetInt("ContractLockNo", 3);
		Play.Start("Menu");
		// With ContractLockNo 3, level3 is present and level4 is absent.
		Assert.True(GameObject.Find("level3") && !GameObject.Find("level4"));
		Game.Do("tap taptoplayGui", "wait 1", "tap nextGuiPurchase", "wait 2", "tap level3");
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void SoundStartsOnTogglesAndIsRestored () {
		Game.Start("Menu");
		Assert.Equal(1, AudioListener.volume);
		Game.Do("tap sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOff", Game.Gui("sound").texture.name);
		// The scene is reloaded without Fresh, so the saved Sound setting survives and the sound
		// stays off.
		Play.Start("Menu");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOff", Game.Gui("sound").texture.name);
		Game.Do("tap sound");
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.Equal(1, AudioListener.volume);
	}
}
