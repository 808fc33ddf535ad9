using UnityEngine;

public class StatusSniper : MonoBehaviour {
	public int health = 100;

	//-- At 0 the enemy is down and removed
	public void ApplyDamage (int damage, Vector3 force, int suffix) {
		health -= damage;
		Debug.Log(gameObject.name + " hit, health " + health);
		if (health <= 0) {
			Debug.Log(gameObject.name + " down");
			Destroy(gameObject);
		}
	}
}
