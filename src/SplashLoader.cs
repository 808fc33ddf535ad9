using UnityEngine;

public class SplashLoader : MonoBehaviour {
	public GUITexture bg;
	// Use this for initialization
	void Start () {
		// Stretches the background to cover the full screen in pixels.
		bg.pixelInset= new Rect(0,0,Screen.width,Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
