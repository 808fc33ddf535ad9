/*
 * Runs the level-complete screen. Start scales text and textures to the screen and looks up the
 * reward for the level stored in PlayerPrefs "Level". It adds that reward to the saved
 * "TotalAmount", shows the breakdown and schedules ad messages. Then it unlocks the next contract
 * and advances Level. Each frame ButtonClick turns a click on a button into a scene load or a
 * message to another object.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public GUITexture panelGui;
	public GUITexture frameGui;
	public GUITexture homeGui;
	public GUITexture retryGui;
	public GUITexture playGui;
	public GUITexture moreGui;
	public GUITexture facebookGui;
	public GUITexture settGui;
	public GUITexture levelCompleteGui;
	public GUIText detailText;
	public GUIText detailText2;
	public GUIText totalText;
	private int dealAmount;
	private int shotAmount;
	private int bonusAmount;
	private int totalAmount;

	public GUIText totalMoneyText;
	public GUIText goldText;

	float buildTexPageWidth = 1280f;
	float buildTexPageHeight = 800f;
	// Use this for initialization
	void Start () {
		detailText.fontSize = Screen.width/34;
		detailText2.fontSize = Screen.width/34;
		totalText.fontSize = Screen.width/34;
		totalMoneyText.fontSize = Screen.width/32;
		goldText.fontSize = Screen.width/32;
		// Order matters: ShowDetail prints the amounts CheckScoreDetail sets, and both must run
		// before Level is incremented below, since they key on the level just played.
		CheckScoreDetail();
		ShowDetail();	
		GuiTextureSizer(levelCompleteGui,410,53);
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
		//-- Unlock the next contract when this was the highest unlocked one, up to 10
		if(PlayerPrefs.GetInt("Level")==PlayerPrefs.GetInt("ContractLockNo") && PlayerPrefs.GetInt("ContractLockNo")<10){
			// For example, finishing Level 3 with ContractLockNo 3 raises the lock to 4; replaying
			// Level 2 leaves it at 3.
			PlayerPrefs.SetInt("ContractLockNo",PlayerPrefs.GetInt("ContractLockNo")+1);
		}
		// After this, Level names the next level, which the play button loads through "Loading".
		PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")+1);

	}
	//-- Load Ad
	void ShowCBannerAds () {
		if(GameObject.Find("AdController")){
			GameObject.Find("AdController").SendMessage("ShowCBannerAds");
		}
	}

	void CheckScoreDetail(){
		// A level outside 1 to 10 matches no case, so all three amounts keep their default of 0
		// and nothing is added. Level 4 gives 1000 + 200 + 100 = 1300.
		switch(PlayerPrefs.GetInt("Level")){
			case 1:
				dealAmount 	= 500;
				shotAmount 	= 100;
				bonusAmount = 50;
				break;
			case 2:
				dealAmount 	= 800;
				shotAmount 	= 100;
				bonusAmount = 50;
				break;
			case 3:
				dealAmount 	= 800;
				shotAmount 	= 200;
				bonusAmount = 100;
				break;
			case 4:
				dealAmount 	= 1000;
				shotAmount 	= 200;
				bonusAmount = 100;
				break;
			case 5:
				dealAmount 	= 1000;
				shotAmount 	= 200;
				bonusAmount = 100;
				break;
			case 6:
				dealAmount 	= 1200;
				shotAmount 	= 200;
				bonusAmount = 100;
				break;
			case 7:
				dealAmount 	= 1200;
				shotAmount 	= 100;
				bonusAmount = 50;
				break;
			case 8:
				dealAmount 	= 1400;
				shotAmount 	= 300;
				bonusAmount = 150;
				break;
			case 9:
				dealAmount 	= 1500;
				shotAmount 	= 400;
				bonusAmount = 200;
				break;
			case 10:
				dealAmount 	= 1800;
				shotAmount 	= 400;
				bonusAmount = 200;
				break;

		}
		//Total Amount
		totalAmount = dealAmount + shotAmount + bonusAmount;
		
		// The reward is added each time this screen starts.
		PlayerPrefs.SetInt("TotalAmount", totalAmount+PlayerPrefs.GetInt("TotalAmount"));

		totalMoneyText.text			= PlayerPrefs.GetInt("TotalAmount")+"";
		goldText.text				= PlayerPrefs.GetInt("NoOfGold")+"";
		
	
	}
	void ShowDetail () {
		detailText.text  	= "DEAL AMOUNT\nSHOT AMOUNT\nBONUS AMOUNT\nTOTAL";
		detailText2.text  	= ": "+dealAmount
							+"\n: "+shotAmount
							+"\n: "+bonusAmount
							+"\n: "+totalAmount;
		totalText.text 			= ": "+totalAmount;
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

	/// <summary>
	/// GetMouseButtonDown(0) is true only on the frame the press begins, so a held click triggers a
	/// button once.
	/// </summary>
	void ButtonClick(){
		//-- Play Btn  --//
		if(playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			 Application.LoadLevel("Loading") ;
		}
		//-- Menu Btn   --//
		if(homeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			Application.LoadLevel("Menu") ;
		}
		if(retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			// Undoes the +1 from Start so Level points at the level just finished again;
			// ContractLockNo is left as is.
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level")-1);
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
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight){
		// Width and height scale independently (a width of 151 on a 1920-pixel screen gives
		// 226.5), so proportions stretch on screens that are not 16:10. The inset starts at 0,0,
		// leaving placement to the transform.
		guitextureName.pixelInset = new Rect(0f,0f,Screen.width * (textureWidth/buildTexPageWidth), Screen.height * ( textureHeight /buildTexPageHeight ));
	}
}
