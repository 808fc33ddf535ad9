/*
 * Shows a store panel whose GUITextures are sized from a 1280x800 design layout to the current
 * screen. Left clicks on the three buy buttons become messages sent to a GameObject named
 * "AdController". Clicks are ignored while a login, more-games or exit page object exists, or
 * while MoreGameAction reports its page showing.
 */
using UnityEngine;

public class StorePage : MonoBehaviour {


	public GUITexture frameGui;
	public GUITexture titleGui;
	public GUITexture noadsGui;
	public GUITexture moneyPackGui;
	public GUITexture moneyPack2Gui;
	public GUITexture noads99;
	public GUITexture money599;
	public GUITexture watchvideoGui;
	public GUITexture buy1;
	public GUITexture buy2;
	public GUITexture buy3;
	public GUITexture closeGui;
	public GUITexture bgGui;
	
	/// <summary>
	/// These are the design dimensions; every element size passed to GuiTextureSizer is in this
	/// pixel space.
	/// </summary>
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	
	// Use this for initialization
	void Start () {
		GuiTextureSizer(bgGui, 1280,800);
		GuiTextureSizer(frameGui, 1016,693);
		GuiTextureSizer(titleGui, 185,40);
		GuiTextureSizer(noadsGui, 193,36);
		GuiTextureSizer(moneyPackGui, 304,36);
		GuiTextureSizer(moneyPack2Gui, 304,36);
		GuiTextureSizer(noads99, 109,34);
		GuiTextureSizer(money599, 134,34);
		GuiTextureSizer(watchvideoGui, 302,25);
		GuiTextureSizer(buy1, 203,57);
		GuiTextureSizer(buy2, 203,57);
		GuiTextureSizer(buy3, 203,57);
		GuiTextureSizer(closeGui, 61,61);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Find looks each object up by name every frame, and any one of them being present blocks
		// all store input.
		if(GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && !MoreGameAction.ismoreGameShowing){		
			ButtonClick();
		}
	}
	
	void ButtonClick(){
		if(buy1.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			OpenStoreNoAds();
		}
		
		if(buy2.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			OpenStoreMoneyPurchase();
		}
		
		if(buy3.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			OpenUnityAd();
		}
		
	}
	
	void OpenStoreNoAds(){
		// With no AdController in the scene, the click does nothing.
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("PurchaseNoads");
		}
	}
	
	void OpenStoreMoneyPurchase(){		
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("PurchaseMoneyPurchase");
		}
	}
	
	void OpenUnityAd(){
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("OpenUnityAd");			
		}
	}

	
	/// <summary>
	/// Deactivating the GameObject also stops Update, so the buttons stop responding.
	/// </summary>
	void DisableStore(){
		gameObject.SetActive(false);
	}
	
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight){		
		// Width and height scale separately, so the aspect ratio changes on screens that are not
		// 16:10. For example, on 1920x1080 a 203x57 buy button becomes 304.5 by 76.95 pixels. The
		// inset starts at (0,0), so placement comes from the transform.
		guitextureName.pixelInset = new Rect(0,0,Screen.width * (textureWidth/buildTexPageWidth), Screen.height * (textureHeight/buildTexPageHeight));
	}
	
}
