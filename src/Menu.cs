using UnityEngine;

public class Menu : MonoBehaviour {
#if UNITY_ANDROID
	public GameObject CamObj;
	public GameObject DiscriptionPanel;

	//-------- Initial Menu Texture ------//
	public GUITexture  title;
	public GUITexture  taptoplayGui;
	//--------------------//
	//-------- Menu UpPanel Texture ------//
	public GUITexture  upPanelGui;
	public GUITexture  purchaseGunGui;
	public GUITexture  backGui;
	public GUITexture  gunPanel;
	public GUITexture  frameDescription;
	public GUITexture  settingGui;
	public GUIText GunName;

	//--------------------//
	//-------- Purchase Texture ------//
	public GUITexture  nextGuiPurchase;
	public GUIText 	 gunDetailText;
	public GUITexture  equipGui;
	//--------------------//

	//-------- Purchase Texture ------//
	public GUITexture  bgSelLevelGui;
	public GUITexture  selectLevelGui;
	public GUITexture[]  level;
	//--------------------//

	public GameObject UpPanelObj;
	private string backString;

	//------ Guns
	public GameObject[] guns;
	private int gunIndex;
	public Texture equipTex;
	public Texture buyText;
	public GUIText moneyText;



	float buildTexPageWidth = 1280f;
	float buildTexPageHeight = 800f;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("ContractLockNo")==0){
			PlayerPrefs.SetInt("ContractLockNo",1);
		}

		PlayerPrefs.SetString("isGunPurchase"+1,"true");
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		moneyText.fontSize = Screen.width/35;
		gunDetailText.fontSize = Screen.width/35;
		GunName.fontSize 	= Screen.width/25;
		moneyText.text		= PlayerPrefs.GetInt("TotalAmount")+"";
		//-- Gun
		gunIndex = 0;
		CheckGunIndex();
		CheckGunLock();

		GuiTextureSizer(title,484,196);	
		GuiTextureSizer(taptoplayGui,529,108);	
		GuiTextureSizer(upPanelGui,1280,114);	
		GuiTextureSizer(backGui,103,76);	
		GuiTextureSizer(purchaseGunGui,353,53);	
		GuiTextureSizer(frameDescription,315,461);	
		GuiTextureSizer(gunPanel,99,118);	
		GuiTextureSizer(backGui,103,76);	
		GuiTextureSizer(settingGui,73,66);
		GuiTextureSizer(nextGuiPurchase,89,66);
		GuiTextureSizer(equipGui,151,52);	
		GuiTextureSizer(bgSelLevelGui,1280,800);	
		GuiTextureSizer(selectLevelGui,342,53);	
		for(int i=1;i<level.Length;i++){
			GuiTextureSizer(level[i],138,184);	
		}
		Invoke("LoadFullAd",1.50f);
		for(int i=1; i<PlayerPrefs.GetInt("ContractLockNo")+1;i++){
			level[i].gameObject.SetActive(true);
			Debug.Log(PlayerPrefs.GetInt("ContractLockNo"));
		}
		LoadSound();
	}
	void LoadSound () {
		if(GameObject.Find("MenuBg(Clone)")){
			GameObject.Find("MenuBg(Clone)").transform.position = Camera.main.transform.position;
		}else{
			GameObject gop = (GameObject)Instantiate(Resources.Load("MenuBg"));
			gop.transform.position = Camera.main.transform.position;
		}
		
		
	}
	//-- FbShare's reward: show the balance again
	void UpdateStuff () {
		moneyText.text		= PlayerPrefs.GetInt("TotalAmount")+"";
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
		if(taptoplayGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			LoadGunSelection();
		}
		//-- Menu Btn   --//
		if(backGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			
			
			LoadMenu();
		}
		if(nextGuiPurchase.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			
			
			LoadSelectionLevel();
		}
		for(int i=1;i<level.Length;i++){
			if(level[i].GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && level[i].gameObject.activeInHierarchy==true){
				PlayerPrefs.SetInt("Level",i);
				Application.LoadLevel("Loading") ;
			}
		}


		//-------------//
		//-- GUN
		if(gunPanel.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			 CheckGunIndex();
		}
		//equipGui btn
		if(equipGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && equipGui.texture.name=="Buy"){
			CheckForPurchases();
		}
		
	}

	void CheckGunIndex(){
		if(gunIndex>=5){
			gunIndex =1;
		}else{
			gunIndex++;
		}
		
		DisableAllGun();
		EnableGun();
		CheckText();
	}
	void EnableGun(){
		guns[gunIndex].SetActive(true);
		CheckGunLock();
	}
	void CheckGunLock(){
		 if(PlayerPrefs.GetString("isGunPurchase"+gunIndex)=="true"){	
			equipGui.texture = equipTex;
		 }else{
			equipGui.texture = buyText;
		 }
	}
	
	
	void DisableAllGun(){
		for(int i=1;i<guns.Length;i++){
			guns[i].SetActive(false);
		}
	}
	void CheckForPurchases(){
		switch(gunIndex){
				case 1:	//--- Ai L96
						break;
				case 2:	//--- L115 A3
						Debug.Log("CheckPurchase Gun 2");
						CheckPurchase(2);
						break;
				case 3:	//--- SVD
						Debug.Log("CheckPurchase Gun 3");
						CheckPurchase(3);
						break;
				case 4:	//--- SV 98
						Debug.Log("CheckPurchase Gun 4");
						CheckPurchase(4);
						break;
				case 5:	//--- M-200
						Debug.Log("CheckPurchase Gun 5");
						CheckPurchase(5);
						break;
				
				
		}
	}
	void CheckPurchase(int val){
		switch(val){
				case 1:	//--- Ai L96
						break;
				case 2:	//--- L115 A3
						//--- 10000			
						if(PlayerPrefs.GetInt("TotalAmount")>=10000){
							DeductMoneyAndUnlock(10000,1);
						}
						break;
				case 3:	//--- SVD
						//--- 25000
						if(PlayerPrefs.GetInt("TotalAmount")>=25000){
							DeductMoneyAndUnlock(25000,2);
						}
						break;
				case 4:	//--- SV 98
						//--- 30000
						if(PlayerPrefs.GetInt("TotalAmount")>=30000){
							DeductMoneyAndUnlock(30000,3);
						}
						break;
				case 5:	//--- M-200
						//--- 40000
						if(PlayerPrefs.GetInt("TotalAmount")>=40000){
							DeductMoneyAndUnlock(40000,4);
						}
						break;

		}
	}
	void CheckText () {

		gunDetailText.text = "TYPE\nWEIGHT\nLENGTH\nFIRING RANGE";
		switch(gunIndex){
				case 1:	//--- Ai L96
						GunName.text = "AI L96";
						gunDetailText.text = "  SNIPER RIFLE\n: 6.5Kg(14.3lb)\n: 1,180 mm\n: 1,100 m";
						
						break;
				case 2:	//--- L115 A3
						GunName.text = "L115 A3";
						gunDetailText.text = "  SNIPER RIFLE\n: 6.5Kg (14.3lb)\n: 1,200 mm\n: 1,400 m";

						break;
				case 3:	//--- SVD
						GunName.text = "SVD";
						gunDetailText.text = "  SNIPER RIFLE\n: 4.3Kg (9.48lb)\n: 1,125 mm\n: 1,300 m";
						break;
				case 4:	//--- SV 98
						GunName.text = "SV 98";
						gunDetailText.text = "  SNIPER RIFLE\n: 5.8Kg (12.8lb)\n: 1,200 mm\n: 1,500 m";
						break;
				case 5:	//--- M-200
						GunName.text = "M-200";
						gunDetailText.text = "  SNIPER RIFLE\n: 14Kg (31 lb)\n: 2,000 mm\n: 1,800 m";
						break;


		}
	}
	void DeductMoneyAndUnlock(int amount,int gunNo){
		PlayerPrefs.SetInt("TotalAmount",PlayerPrefs.GetInt("TotalAmount")-amount);
		PlayerPrefs.SetString("isGunPurchase"+gunIndex,"true");  
		moneyText.text		= PlayerPrefs.GetInt("TotalAmount")+"";
		CheckGunLock();
	}
	
	//-------- Other
	void LoadGunSelection () {
		CamObj.SendMessage("LoadGunSelection");
		DeTweenMenu();
		Invoke("TweenPurchase",0.25f);

	}
	void LoadMenu () {
		if(backString=="GunSel"){
			CamObj.SendMessage("LoadMenu");
			DeTweenPurchase();
			Invoke("TweenMenu",0.25f);
		}else{
			LoadGunSelection();
		}
		
	}
	void LoadSelectionLevel () {
		
		OffPanelGunSelection();
		
		Invoke("TweenSelLevel",0.25f);
		
	}


	//--- Tween Menu
	void TweenMenu () {
		iTween.MoveTo(title.gameObject,iTween.Hash("x",0.46f, "time", 0.25, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(taptoplayGui.gameObject,iTween.Hash("x",0.56f, "time", 0.25, "delay", 0.25, "easetype", "spring"));
	}
	//--- DeTween Menu
	void DeTweenMenu () {
		iTween.MoveTo(title.gameObject,iTween.Hash("x",-0.46f, "time", 0.25, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(taptoplayGui.gameObject,iTween.Hash("x",1.56f, "time", 0.25, "delay", 0.25, "easetype", "spring"));
	}
	//--- Transition Tween
	void TweenPurchase () {
		backString = "GunSel";

		iTween.MoveTo(UpPanelObj.gameObject,iTween.Hash("y",0, "time", 0.5, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(gunPanel.gameObject,iTween.Hash("x",0.01, "time", 0.5, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(DiscriptionPanel.gameObject,iTween.Hash("x",0, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.FadeTo(purchaseGunGui.gameObject,iTween.Hash("alpha",0.5, "time", 1.5, "delay", 0.1, "easetype", "easeOutQuint"));
		DeTweenSelLevel();
	}
	void DeTweenPurchase () {
		iTween.MoveTo(UpPanelObj.gameObject,iTween.Hash("y",-1, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(DiscriptionPanel.gameObject,iTween.Hash("x",1, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(gunPanel.gameObject,iTween.Hash("x",1.83, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.FadeTo(purchaseGunGui.gameObject,iTween.Hash("alpha",0, "time", 0.5, "delay", 0.1, "easetype", "easeOutQuint"));
	}
	void OffPanelGunSelection () {
		backString ="LevelSel";
		iTween.MoveTo(DiscriptionPanel.gameObject,iTween.Hash("x",1, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.MoveTo(gunPanel.gameObject,iTween.Hash("x",1.83, "time", 0.35, "delay", 0.25, "easetype", "spring"));
		iTween.FadeTo(purchaseGunGui.gameObject,iTween.Hash("alpha",0, "time", 0.5, "delay", 0.1, "easetype", "easeOutQuint"));
	}
	//--- Select Level 
	void TweenSelLevel(){
		iTween.FadeTo(bgSelLevelGui.gameObject,iTween.Hash("alpha",0.5, "time", 1.5, "delay", 0.1, "easetype", "easeOutQuint"));
		iTween.FadeTo(selectLevelGui.gameObject,iTween.Hash("alpha",0.5, "time", 1.5, "delay", 0.1, "easetype", "easeOutQuint"));
		for(int i=1;i<level.Length;i++){
			iTween.FadeTo(level[i].gameObject,iTween.Hash("alpha",0.5, "time", 1.5, "delay", 0.1, "easetype", "easeOutQuint"));
		}
	}
	void DeTweenSelLevel(){
		iTween.FadeTo(bgSelLevelGui.gameObject,iTween.Hash("alpha",0, "time", 0.1, "delay", 0.50, "easetype", "easeOutQuint"));
		iTween.FadeTo(selectLevelGui.gameObject,iTween.Hash("alpha",0, "time", 0.1, "delay", 0.50, "easetype", "easeOutQuint"));
		for(int i=1;i<level.Length;i++){
			iTween.FadeTo(level[i].gameObject,iTween.Hash("alpha",0, "time", 0.1, "delay", 0.50, "easetype", "easeOutQuint"));
		}
	}

	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight){
		guitextureName.pixelInset = new Rect(0f,0f,Screen.width * (textureWidth/buildTexPageWidth), Screen.height * ( textureHeight /buildTexPageHeight ));
	}
    #endif
}
