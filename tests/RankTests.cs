/*
 * Checks the Rank scene against the local Parse store that Game.Fresh sets up: the top-ten list,
 * the signed-in player's rank, and the score the scene writes back. Entries are saved through the
 * Parse API before the scene starts, and PARSE_USER chooses who is signed in.
 */
using System;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

public class RankTests {
	/// <summary>
	/// Blocks on the query so that the tests can read the board synchronously.
	/// </summary>
	static ParseObject[] Board () { return ParseObject.GetQuery("GlobalBoard").FindAsync().Result.ToArray(); }

	static void Enter (string name, int score) {
		var entry = new ParseObject("GlobalBoard");
		entry["playerName"] = name;
		entry["score"] = score;
		entry.SaveAsync().Wait();
	}

	[Fact]
	public void SignedInPlayerSeesTopTenAndRankAndScoreIsUpdated () {
		Game.Fresh();
		// The scores are 10 to 110 plus the stored 55, so six entries (110 down to 60) outrank the
		// player, who is placed 7th.
		for (int i = 1; i <= 11; i++) Enter("player" + i, i * 10);
		Enter("alice", 55);
		PlayerPrefs.SetInt("TotalScore", 999);
		Environment.SetEnvironmentVariable("PARSE_USER", "alice");
		Play.Start("Rank");
		Game.Until(() => Game.Text("yourRank") == "Your Rank is 7" && Game.Text("rankers") != "" && Board().Any(e => e.Get<int>("score") == 999));
		Assert.Equal("\n1. player11\n2. player10\n3. player9\n4. player8\n5. player7\n6. player6\n7. alice\n8. player5\n9. player4\n10. player3", Game.Text("rankers"));
		Assert.StartsWith("\n  : 110\n  : 100", Game.Text("levelsRa"));
		Assert.Equal("Your Rank is 7", Game.Text("yourRank"));
		Assert.Equal(12, Board().Length);
		// The saved 999 from PlayerPrefs replaces the stored 55, and the value is read back as a
		// double.
		Assert.Equal(999, Board().Single(e => e.Get<string>("playerName") == "alice").Get<double>("score"));
	}

	[Fact]
	public void NewPlayerIsAddedToTheBoardAndNoRankShownYet () {
		Game.Fresh();
		Enter("carol", 50);
		PlayerPrefs.SetInt("TotalScore", 40);
		Environment.SetEnvironmentVariable("PARSE_USER", "bob");
		Play.Start("Rank");
		// Waits until the new player's entry exists and the waiting text has changed.
		Game.Until(() => Board().Length > 1 && Game.Text("yourRank") != "Please Wait While\nGetting Ranks List");
		Assert.Equal("", Game.Text("yourRank"));
		Assert.Equal(40, Board().Single(e => e.Get<string>("playerName") == "bob").Get<int>("score"));
	}

	[Fact]
	public void NobodySignedInIsToldSo () {
		Game.Start("Rank");
		Assert.Equal("Your Are Not Login", Game.Text("yourRank"));
		Assert.Empty(Board());
	}
}
