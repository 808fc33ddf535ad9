/*
 * Marks a target point. In play mode Awake removes its collider. In the editor it draws a small
 * wire sphere, green with a red downward ray of the parent AIController's targetPointHeight, or
 * red without one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TargetPointBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		// ExecuteInEditMode also runs Awake in the editor, where the collider must stay.
		if ( Application.isPlaying && gameObject.GetComponent<Collider>() != null ) {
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

	public void OnDrawGizmos()
	{
		if ( !Application.isPlaying ) { 

			if ( gameObject.transform.parent != null && gameObject.transform.parent.GetComponent<AIController>() != null )
			{	
				Gizmos.color = Color.green;

				AIController aictrl = gameObject.transform.parent.GetComponent<AIController>();

				Vector3 direction = -Vector3.up;

				Debug.DrawRay( transform.position, direction*aictrl.targetPointHeight, Color.red);
			}
			else
			{
				Gizmos.color = Color.red;
			}
			Gizmos.DrawWireSphere( gameObject.transform.position, .1f );
		}
	}
}
