using UnityEngine;

/// <summary>
/// Unity calls Start and Update even when empty, so Update still costs a call each frame.
/// </summary>
public class PlayerStuffController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
