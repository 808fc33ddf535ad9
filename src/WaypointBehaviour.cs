using UnityEngine;

public class WaypointBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		
		// Waypoints are editor markers: hidden and collider removed at runtime so they never block
		// or show.
		GetComponent<Renderer>().enabled = false;

		if ( gameObject.GetComponent<Collider>() != null ) {
			Destroy( gameObject.GetComponent<Collider>() );
				
		}
	}
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
