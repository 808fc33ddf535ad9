/*
 * Runs a hold-to-fill touch button. At Start it sizes its GUITexture against a 1280x800 layout,
 * and every frame CheckPress scans all touches. While a touch stays inside the button,
 * leftButtonVal climbs toward 1; once no press is held, it falls back toward 0.
 */
using UnityEngine;

public class ButtonMe : MonoBehaviour {
	public Vector2 size;
	private int currentClick;
	private bool isPress;
	public float leftButtonVal;
	private Color defaultColor = new Color(0.5f,0.5f,0.5f,0.5f);
	private Color clickColor = new Color(0.15f,0.15f,0.15f,0.5f);

	float buildTexPageWidth = 1280f;
	float buildTexPageHeight = 800f;

	// Use this for initialization
	void Start () {
		GuiTextureSizer(transform.GetComponent<GUITexture>(),size.x,size.y);
	}
	
	// Update is called once per frame
	void Update () {
		CheckPress();
	}
	void CheckPress () {
		for (int i = 0;i < Input.touchCount; i++){
			Rect guiPos = transform.GetComponent<GUITexture>().GetScreenRect();
			if(guiPos.Contains(Input.GetTouch(i).position) && Input.GetTouch(i).phase != TouchPhase.Ended && Input.GetTouch(i).phase != TouchPhase.Canceled){
				// Lerp(0,1,t) returns t clamped to [0,1], so this adds 0.01 per frame for each
				// touch inside: held alone, it reaches 1 after 100 frames.
				leftButtonVal = Mathf.Lerp(0 , 1, leftButtonVal+0.010f);
				currentClick = i;
				isPress = true; 
				transform.GetComponent<GUITexture>().color = clickColor;
			}else{
				// Only the touch index that last pressed can release the button.
				if(currentClick==i){
					isPress = false;
				}
			}
		}
		//if None
		if(isPress==false && leftButtonVal>0){
			transform.GetComponent<GUITexture>().color = defaultColor;
			// Falls 0.05 per frame, so a full 1 drains in 20 frames.
			leftButtonVal = Mathf.Lerp(0 , 1, leftButtonVal-0.05f);
		}
		
	}
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight){
		guitextureName.pixelInset = new Rect(0f,0f,Screen.width * (textureWidth/buildTexPageWidth), Screen.height * ( textureHeight /buildTexPageHeight ));
	}
}
