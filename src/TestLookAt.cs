using UnityEngine;

public class TestLookAt : MonoBehaviour {

	public GameObject targetToLook;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		if(targetToLook){
			transform.LookAt(targetToLook.transform);	
		}
		else{
			FindTarget();		
		}
		
	}
	
	void FindTarget(){
		
		// Retried every frame until an object tagged Player exists.
		targetToLook=GameObject.FindWithTag("Player");		
		
	
	}	
}
