using UnityEngine;

public class MoreGameAction : MonoBehaviour {
	//-- While true, StorePage and SmallAdsHandler ignore taps
	public static bool ismoreGameShowing;
	public string moreGameUrl;

	//-- Open the studio's other games in the store
	void OpenMoreGame () {
		Application.OpenURL(moreGameUrl);
	}
}
