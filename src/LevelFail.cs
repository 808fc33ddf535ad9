/*
 * Runs the level-failed screen. Start sizes the text and textures against a 1280x800 layout, shows
 * GameManager.reasontoFail and schedules ad messages; each frame ButtonClick polls clicks. Unlike
 * the complete screen, it writes no PlayerPrefs, so Level still names the failed level.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour {

	public GUITexture panelGui;
	public GUITexture frameGui;
	public GUITexture homeGui;
	public GUITexture retryGui;
	public GUITexture playGui;
	public GUITexture moreGui;
	public GUITexture facebookGui;
	public GUITexture settGui;
	public GUITexture levelCompleteGui;
	public GUIText reasonText;

	float buildTexPageWidth = 1280f;
	float buildTexPageHeight = 800f;
	// Use this for initialization
	void Start () {
		// Font size follows screen width: 1280 pixels gives 42.
		reasonText.fontSize = Screen.width/30;
		GuiTextureSizer(levelCompleteGui,264,53);
		GuiTextureSizer(panelGui,1280,114);
		GuiTextureSizer(homeGui,103,76);
		GuiTextureSizer(frameGui,626,462);
		GuiTextureSizer(retryGui,151,52);
		GuiTextureSizer(playGui,151,52);
		GuiTextureSizer(moreGui,151,52);
		GuiTextureSizer(facebookGui,49,69);
		GuiTextureSizer(settGui,74,80);	
		Invoke("LoadFullAd",0.450f);
		Invoke("ShowCBannerAds",0.460f);
		// Shows whatever text the static field holds when this screen starts.
		reasonText.text = GameManager.reasontoFail;

	}
	void ShowCBannerAds () {
		if(GameObject.Find("AdController")){
			GameObject.Find("AdController").SendMessage("ShowCBannerAds");
		}
	}
	//-- FB --//
	void OpenFacebook() {
		if(GameObject.Find("AdController")){
			GameObject.Find("AdController").SendMessage("ShareFB");
		}
		
	}
	//-- Open the other game
	void OpenMoreGame () {
		//-- Open this more game function
		if(GameObject.Find("MoreGame")){
			GameObject.Find("MoreGame").SendMessage("OpenMoreGame");
		}
	}
	//-- Load Ad
	void LoadFullAd () {
		if(GameObject.Find("AdController")){
			GameObject.Find("AdController").SendMessage("LoadJAdFullScreen");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		ButtonClick();
		
	}

	void ButtonClick(){
		//-- Play Btn  --//
		if(retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			 Application.LoadLevel("Loading") ;
		}
		//-- Menu Btn   --//
		if(homeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			Application.LoadLevel("Menu") ;
		}

		//-- More Btn   --//
		if(moreGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			OpenMoreGame();
		}
		//-- FB Btn   --//
		if(facebookGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			OpenFacebook();
		}
		
		
	}
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight){
		// Same 1280x800 scaling as the other screens: a width of 626 on a 1920-pixel screen gives
		// 939.
		guitextureName.pixelInset = new Rect(0f,0f,Screen.width * (textureWidth/buildTexPageWidth), Screen.height * ( textureHeight /buildTexPageHeight ));
	}
}
