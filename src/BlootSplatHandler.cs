using UnityEngine;

public class BlootSplatHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Waits 2.5 s, then grows to scale 160 over 2 s.
		iTween.ScaleTo( gameObject, iTween.Hash("x",160,"y",160,"z",160,"time",2.0,"delay",2.5,"easetype","easeOutQuint"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
