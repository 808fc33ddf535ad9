/*
 * Checks the level-complete and level-fail screens: payouts by level, the level advance and how
 * retry undoes it, contract unlocking, and the buttons. Complete seeds the saved values before
 * LevelComplete loads, so each call starts from a fresh install.
 */
using UnityEngine;
using Xunit;

public class ScreenTests {
	static void Complete (int level, int contractLockNo = 1) {
		Game.Fresh();
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("ContractLockNo", contractLockNo);
		PlayerPrefs.SetInt("TotalAmount", 100);
		PlayerPrefs.SetInt("NoOfGold", 5);
		Play.Start("LevelComplete");
	}

	[Fact]
	public void LevelCompletePaysTheLevelAndAdvancesIt () {
		Complete(8);
		// Level 8 pays 1400 + 300 + 150 = 1850, and the starting 100 makes the total 1950.
		Assert.Equal(": 1400\n: 300\n: 150\n: 1850", Game.Text("detailText2"));
		Assert.Equal("1950", Game.Text("totalMoneyText"));
		Assert.Equal("5", Game.Text("goldText"));
		Assert.Equal(9, PlayerPrefs.GetInt("Level"));
		Game.Do("tap playGui");
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LevelOutsideOneToTenPaysNothing () {
		// Level 11 pays nothing and leaves the balance of 100 untouched.
		Complete(11);
		Assert.Equal(": 0", Game.Text("totalText"));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalAmount"));
	}

	[Fact]
	public void RetryUndoesTheLevelAdvance () {
		Complete(4);
		Game.Do("tap retryGui");
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void WinningTheHighestContractUnlocksTheNextUpToTen () {
		Complete(3, 3);
		// The lock rises only when the won level equals it: (3,3) gives 4, (2,3) stays 3, and
		// (10,10) stays at 10.
		Assert.Equal(4, PlayerPrefs.GetInt("ContractLockNo"));
		Complete(2, 3);
		Assert.Equal(3, PlayerPrefs.GetInt("ContractLockNo"));
		Complete(10, 10);
		Assert.Equal(10, PlayerPrefs.GetInt("ContractLockNo"));
	}

	[Fact]
	public void LevelFailShowsTheReasonAndItsButtonsWork () {
		Game.Fresh();
		// The static reason is set before the scene loads, which is when it is shown.
		GameManager.reasontoFail = "The target escaped";
		Play.Start("TryAgain");
		Assert.Equal("The target escaped", Game.Text("reasonText"));
		Game.Do("tap retryGui");
		Assert.Equal("Loading", Application.loadedLevelName);
		Game.Do("load TryAgain", "tap homeGui");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesOpensTheStudiosGames () {
		Game.Start("TryAgain");
		Game.Do("tap moreGui", "load LevelComplete", "tap moreGui");
		// Each screen's more-games button logs one OpenURL line, two in all.
		Assert.Equal(2, Debug.lines.FindAll(l => l == "OpenURL market://search?q=pub:examplestudio").Count);
	}
}
