//-- Stand-in for an ad network's full-screen ad (not rebuilt): logs that it was shown.
using UnityEngine;

public class FullScreenAd : MonoBehaviour {
	void ShowAd () {
		Debug.Log("Full-screen ad shown");
	}
}
