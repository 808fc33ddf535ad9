using UnityEngine;

public class MenuCam : MonoBehaviour {
    #if UNITY_ANDROID
	public Transform target;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public static float height;
	public static float distance = 0.5f;

	public static int farStyleNo;

	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!target)
			return;
		// Calculate the current rotation angles		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);		

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		Vector3 orgiwithHeight = transform.position;
		orgiwithHeight.y = currentHeight;
		transform.position = orgiwithHeight;
		
		transform.LookAt(target);	
	}
	void LoadGunSelection () {
		target = target2.transform;
	}
	void LoadMenu () {
		target = target1.transform;
	}
    #endif
}
