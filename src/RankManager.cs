/*
 * Posts the player's score to the Parse "GlobalBoard" class and shows the top ten and the player's
 * own rank in three GUIText fields. The score column is named by boardScoreString. Start launches
 * three independent async queries: top ten, the player's rank, and score upload. Their
 * ContinueWith callbacks may run off Unity's main thread, so they only build strings and raise
 * flags, and Update copies the results into the GUIText fields. SetModeTextVariable must run
 * before SetResult, because the upload writes BestScore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;

public class RankManager : MonoBehaviour {
	/// <summary>
	/// Score written to the board: PlayerPrefs "BestScore" in the TryAgain scene, "TotalScore" in
	/// any other scene.
	/// </summary>
	private int BestScore;
	private int mode1LNo;
	private int mode2LNo;
	private int mode3LNo;
	/// <summary>
	/// Names and scores are kept as two parallel newline-separated columns, so line n of each
	/// describes the same row.
	/// </summary>
	private string rankerString = string.Empty;
	private string levelRaString = string.Empty;

	/// <summary>
	/// Set by query callbacks and cleared by Update after one use, so each result is written to the
	/// screen once.
	/// </summary>
	private bool isTopRanking = false;
	private bool isPlayerRanking = false;

	public GUIText rankers;
	public GUIText levelsRa;
	private int rankercount = 0;

	public GUIText yourRank;
	private int rankCount = 0;
	private string playerRank = string.Empty;

	private bool isfoundOnLeaderboard = false;

	public string boardScoreString;

	/// <summary>
	/// Font size scales with screen width; for example, 1240 px wide gives 1240 / 31 = 40.
	/// </summary>
	void Start(){
		rankers.fontSize = Screen.width / 31;
		levelsRa.fontSize = Screen.width / 31;
        yourRank.fontSize = Screen.width / 31;
		if(ParseUser.CurrentUser != null){
			SetModeTextVariable();
			GetTopTenRankers();
            yourRank.text="Please Wait While\nGetting Ranks List";
			GetPlayerRankPos();
			SetResult();
		}else{
			yourRank.text="Your Are Not Login";
		}
	}
	private void SetModeTextVariable(){
		if(Application.loadedLevelName == "TryAgain") {
			BestScore = PlayerPrefs.GetInt("BestScore");
			Debug.Log("Its TryAgain");
		}else{
			BestScore = PlayerPrefs.GetInt("TotalScore");
		}
	}
	private void SetResult(){
		CheckUserLeaderboard();
	}
	void Update(){
		if(isTopRanking){
			SetText();
			isTopRanking = false;
		}
		if(isPlayerRanking){
			yourRank.text = playerRank;
			isPlayerRanking = false;
		}
	}
	/// <summary>
	/// On a failed query the flag is raised with rankerString still empty, so SetText shows the
	/// connection message. With zero rows the flag is never raised.
	/// </summary>
	private void GetTopTenRankers(){
		var queryToSort = ParseObject.GetQuery("GlobalBoard")
			.OrderByDescending(boardScoreString).Limit(10);
		queryToSort.FindAsync().ContinueWith(t => {
			if(t.IsFaulted){
				isTopRanking = true;
				return;
			}
			IEnumerable<ParseObject> results = t.Result;
			foreach(ParseObject h in results){
				rankercount++;
				double boardScore = h.Get<double>(boardScoreString);
				string boardName = h.Get<string>("playerName");
				// Long names are cut to their first nine characters plus "--", so a 12-character
				// name shows as 9 characters then "--".
				if(boardName.Length > 9){
					rankerString = rankerString + "\n"+rankercount+". "+boardName.Substring(0,9)+"--";
				}else{
					rankerString = rankerString + "\n"+rankercount+". "+boardName;
				}
				levelRaString = levelRaString + "\n  : " + boardScore;
				if(t.IsCompleted){
					isTopRanking = true;
				}
			}
		});
	}
	private void CheckTextTest(){
	}
    private void SetText(){
		if(rankerString != string.Empty){
			rankers.text = rankerString;
			levelsRa.text= levelRaString;
		}else{
            yourRank.text="Check Internet\nConnection";
		}
    }
	/// <summary>
	/// Walks every row from highest score down, counting positions. If the player's name first
	/// appears on the third row, the text reads "Your Rank is 3". With no match, playerRank stays
	/// empty.
	/// </summary>
	private void GetPlayerRankPos(){
		var queryToSort = ParseObject.GetQuery("GlobalBoard")
			.OrderByDescending(boardScoreString);
		queryToSort.FindAsync().ContinueWith(t => {
			IEnumerable<ParseObject> results = t.Result;
			foreach(ParseObject h in results){
				double boardScore = h.Get<double>(boardScoreString);
				string boardName = h.Get<string>("playerName");
				rankCount++;
				if(boardName == ParseUser.CurrentUser.Username){
					playerRank = "Your Rank is "+rankCount;
				}
				if(t.IsCompleted){
					isPlayerRanking = true;
				}
			}
		});
	}
	/// <summary>
	/// Overwrites the score on every row carrying the player's name, even if the stored value is
	/// higher. A new row is created only when none matched.
	/// </summary>
	private void CheckUserLeaderboard(){
		var queryToSort = ParseObject.GetQuery("GlobalBoard")
			.OrderByDescending(boardScoreString);
		queryToSort.FindAsync().ContinueWith(t => {
			IEnumerable<ParseObject> results = t.Result;
			foreach(ParseObject h in results){
				string boardName = h.Get<string>("playerName");
				if(boardName == ParseUser.CurrentUser.Username){
					h[boardScoreString] = BestScore;
					h.SaveAsync();
					isfoundOnLeaderboard = true;
				}
			}
			if(t.IsCompleted){
				if(!isfoundOnLeaderboard){
					CreateUserForLeaderboard();
				}
			}
		});
	}
	private void CreateUserForLeaderboard(){
		ParseObject newEntry = new ParseObject("GlobalBoard");
		newEntry[boardScoreString] = BestScore;
		newEntry["playerName"] = ParseUser.CurrentUser.Username;
		newEntry.SaveAsync();
	}
}
