using UnityEngine;

public class GameManager : MonoBehaviour {
	//-- Why the level failed; the level's play sets it, LevelFail shows it
	public static string reasontoFail;
}
