/*
 * Checks the sharing flow: logging in, posting a story, and granting gold only for an answer that
 * reports a request. Tests change the fake answer and login result through FB's static fields
 * after the scene starts.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShareTests {
	[Fact]
	public void SharedStoryAddsGoldThatLevelCompleteShows () {
		Game.Fresh();
		PlayerPrefs.SetInt("NoOfGold", 5);
		Play.Start("LevelComplete");
		// The default answer that Fresh sets reports a request, so the 5 gold grows by 120 to 125.
		Game.Do("tap facebookGui");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(125, PlayerPrefs.GetInt("NoOfGold"));
		Game.Do("load LevelComplete");
		Assert.Equal("125", Game.Text("goldText"));
	}

	[Fact]
	public void RewardRefreshesTheMenusBalance () {
		Game.Start("Menu");
		PlayerPrefs.SetInt("TotalAmount", 700);
		// Sending ShareFB to AdController refreshes the shown balance without a missing-receiver
		// error.
		GameObject.Find("AdController").SendMessage("ShareFB");
		Assert.Equal("700", Game.Text("moneyText"));
		Assert.False(Game.Logged("Error: SendMessage UpdateStuff has no receiver!"));
	}

	[Theory]
	[InlineData("{\"cancelled\":true}")]
	[InlineData("not json")]
	public void CancelledOrUnreadableAnswerAddsNothing (string answer) {
		Game.Start("TryAgain");
		FB.feedText = answer;
		Game.Do("tap facebookGui");
		// The story is still posted, but a cancelled or non-JSON answer grants no gold.
		Assert.True(Game.Logged("Feed story: Hangman https://play.google.com/store/apps/details?id=com.galrotor.hangman"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfGold"));
	}

	[Fact]
	public void NullResultAddsNothing () {
		Game.Start("TryAgain");
		// Calls the private Callback on the FbShare.fbTemp instance with a null result, through
		// reflection.
		typeof(FbShare).GetMethod("Callback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(FbShare.fbTemp, new object[] { null });
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfGold"));
	}

	[Fact]
	public void CancelledOrFailedLoginOpensNoFeed () {
		Game.Start("TryAgain");
		FB.loginCancel = true;
		Game.Do("tap facebookGui");
		FB.loginCancel = false;
		FB.loginError = "network";
		Game.Do("tap facebookGui");
		Assert.False(FB.IsLoggedIn);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Feed story"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfGold"));
	}
}
