/*
 * Plays a Unity Ads video when one is ready and rewards full viewing. Otherwise it initializes
 * Unity Ads if needed, and that call shows nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour {
	private bool resultBool;
	// Use this for initialization
	void Start () {
	
	}
	private void OpenUnityAd(){
		Debug.Log("Its Click");
		if (Advertisement.isReady()){ 
			ShowOptions options =	new ShowOptions();
            options.pause = true;
            // Only a finished view adds 1000 to the stored TotalAmount, for example 250 becomes
            // 1250. Failed and skipped views grant nothing, and resultBool records which case
            // occurred.
            options.resultCallback = result =>
            {
               switch (result)
               {
						case ShowResult.Finished:
							resultBool = true;
		                    PlayerPrefs.SetInt("TotalAmount",PlayerPrefs.GetInt("TotalAmount")+1000);
						Debug.Log("FullyWatched");
		                    break;
						case ShowResult.Failed:
						resultBool = false;
                       Debug.Log("Failed");
		                    break;
						case ShowResult.Skipped:
							resultBool = false;
	                    	Debug.Log("Skipped");
		                    break;
					}
            };
			Advertisement.Show(null,options);
		}else{
         if (!Advertisement.isInitialized){
             Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
         }
     }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
