using UnityEngine;

public class AIController : MonoBehaviour {
	//-- The length of the ray a target point draws in the editor
	public float targetPointHeight;
}
