using UnityEngine;
using Parse;
/// <summary>
/// Forwards show requests to the assigned ad objects.
/// </summary>
public class JAdsHandler : MonoBehaviour {
	
    public GameObject bigAds;
    public GameObject bannerAd;

	// Use this for initialization
	void Start () 
    {
	}
    void ShowCBigAds()
    {
        // Each target needs a ShowAd method, otherwise SendMessage logs an error.
        bigAds.SendMessage("ShowAd");

        Debug.Log("Showing");
    }

    //-- Menu, LevelComplete and LevelFail ask for the full-screen ad by this name
    void LoadJAdFullScreen() { ShowCBigAds(); }

    void ShowCBannerAds()
    {
        bannerAd.SendMessage("ShowAd");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
