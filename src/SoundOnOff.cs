/*
 * Mutes or unmutes all game audio through AudioListener.volume from a clickable GUITexture icon,
 * and keeps the choice in PlayerPrefs under "Sound" as "On" or "Off". Awake first seeds "On" on
 * the first run, then applies the stored value to the volume and the icon; each click in Update
 * flips both.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {
	
	public Texture onTexture;
	public Texture OffTexture;
	// Use this for initialization

	void Awake(){
		FirstTimeSoundOn();
		CheckSound();
	}

	void Start () {
		
	
	}

	// Update is called once per frame
	void Update () {
	
		if (GetComponent<GUITexture> ().GetScreenRect ().Contains (Input.mousePosition) && Input.GetMouseButtonDown (0)) {
			SwitchSound();
		}
	}
	
	void FirstTimeSoundOn(){
		// GetInt returns 0 for a missing key, so this runs until the flag is stored as 1.
		if(PlayerPrefs.GetInt("OneTimeSoundCheck") == 0){
			print("SoundOn");
			PlayerPrefs.SetString("Sound", "On");
			PlayerPrefs.SetInt("OneTimeSoundCheck", 1);
			AudioListener.volume = 1;
		}
	}
	
	void CheckSound(){
		// Any value other than exactly "On", including a missing key, counts as muted.
		if(PlayerPrefs.GetString("Sound") != "On"){
			AudioListener.volume = 0;
			gameObject.transform.GetComponent<GUITexture>().texture = OffTexture; 
		}
		else{			
			AudioListener.volume = 1;
			gameObject.transform.GetComponent<GUITexture>().texture = onTexture; 
		}
	}
	
	void SwitchSound(){
		if(PlayerPrefs.GetString("Sound") != "On"){
			gameObject.transform.GetComponent<GUITexture>().texture = onTexture; 
			print("On");
			PlayerPrefs.SetString("Sound", "On");
			AudioListener.volume = 1;
		}
		else{
			AudioListener.volume = 0;
			gameObject.transform.GetComponent<GUITexture>().texture = OffTexture; 
			PlayerPrefs.SetString("Sound", "Off");
			print("Off");
		}
	}	
}
