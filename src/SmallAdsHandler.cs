/*
 * Downloads an XML feed at startup that names a promoted app and holds a shouldShow flag for this
 * game's own package id. When the promoted app is a different game and the flag is "true", its
 * banner image is loaded into a GUITexture. The object survives scene loads. Update polls taps,
 * but only while none of the named overlay objects exist: the close button slides the object off
 * screen with iTween, and the banner opens the store page for the promoted app.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class SmallAdsHandler : MonoBehaviour {
	private string comMarketLink = "market://details?id=com.examplestudio.";
	private string comImageLink = "https://examplestudio.example/allurl-mg/";
	private XmlNode node1,node2;
	private string mgName1, appId1, shouldShowS;
	/// <summary>
	/// Sizes are given for this reference layout and scaled to the screen. For example, 55×55 on
	/// 1920×1080 becomes 82.5×74.25 pixels.
	/// </summary>
	private float buildTexPageWidth = 1280f, buildTexPageHeight = 800f;
	public string packageId;

	public GameObject smallBannerTexture;
	public GUITexture closeGui;

	IEnumerator Start () {
		GuiTextureSizer(closeGui,55,55);
		DontDestroyOnLoad(gameObject);
		string url = "http://examplestudio.example/AndroidGames/myassetmg/mg.xml";
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			node1 = xmlDoc.SelectNodes("GameName/bigAdToShow")[0];
			mgName1 = node1.Attributes.GetNamedItem("appName").Value;
			appId1 = node1.Attributes.GetNamedItem("appId").Value;
			node2 = xmlDoc.SelectNodes("GameName/"+packageId)[0];
			// If this game has no node, shouldShowS stays null, so the check below fails and no
			// banner loads.
			if(node2 != null) shouldShowS = node2.Attributes.GetNamedItem("shouldShow").Value;
			if(appId1 != packageId && shouldShowS=="true"){
				Debug.Log("Dont Equal Showing Banner");
				StartCoroutine(LoadTexture(smallBannerTexture,comImageLink+appId1+"Banner.jpg"));
			}else{
				Debug.Log ("Show Other");
			}
		}
	}
	/// <summary>
	/// Slides the banner in, then CloseIn slides it back out after ten seconds.
	/// </summary>
	private void ShowAd(){
		iTween.MoveTo(gameObject, iTween.Hash("x", -0.0105f, "y", 0.48f, "time", 0.55f, "delay", 0.1f, "easetype", "spring"));
		StartCoroutine(CloseIn());
	}
	IEnumerator CloseIn(){
		yield return new WaitForSeconds(10);
		iTween.MoveTo(gameObject, iTween.Hash("x", -2,"time", 0.55f, "delay", 0.1f, "easetype", "spring"));
	}
	/// <summary>
	/// Only on a successful download is the banner kept across scenes, sized to 300×300 reference
	/// units and given its texture, and the close button enabled.
	/// </summary>
	IEnumerator LoadTexture(GameObject texturename,string imglink){
		WWW tex = new WWW(imglink);
		yield return tex;
		if(tex.error == null){
			DontDestroyOnLoad(texturename);
			GuiTextureSizer(smallBannerTexture.GetComponent<GUITexture>(),300,300);
			closeGui.gameObject.SetActive(true);
			texturename.GetComponent<GUITexture>().texture = tex.texture;
		}
	}
	private void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight){
		guitextureName.pixelInset = new Rect(0f,0f,Screen.width*(textureWidth/buildTexPageWidth),Screen.height*(textureHeight/buildTexPageHeight));
	}
	void Update(){
		if(GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null && MoreGameAction.ismoreGameShowing == false){
			ButtonClick();
		}
	}
	/// <summary>
	/// Loading any scene except TryAgain moves the banner off screen to x = -2.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if(Application.loadedLevelName != "TryAgain"){
			iTween.MoveTo(gameObject, iTween.Hash("x", -2,"time", 0.55f, "delay", 0.1f, "easetype", "spring"));
		}
	}
	private void ButtonClick(){
		if(closeGui.GetScreenRect().Contains(Input.mousePosition)){
			if(Input.GetMouseButtonDown(0) && closeGui.gameObject.activeInHierarchy){
				iTween.MoveTo(gameObject, iTween.Hash("x", -2,"time", 0.55f, "delay", 0.1f, "easetype", "spring"));
			}
		}
		// The banner tap is checked only outside the close button's rectangle, so a tap where the
		// two overlap closes the ad instead of opening the store.
		if(!closeGui.GetScreenRect().Contains(Input.mousePosition)){
			if(smallBannerTexture.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition)){
				if(Input.GetMouseButtonDown(0) && smallBannerTexture.GetComponent<GUITexture>().gameObject.activeInHierarchy){
				Application.OpenURL(comMarketLink+appId1);
				}
			}
		}
	}
}
