/*
 * Reacts to a bullet hit by showing ExplosionObj, showing FireObj half a second later, and
 * damaging each StatusSniper within 15 units of this object.
 */
using UnityEngine;

public class OnBarrelHit : AS_BulletHiter {
	public GameObject ExplosionObj;
	public GameObject FireObj;
	public GameObject GameM;
	float expandRate = 10.0f;
	float radius = 15f;
	float power = 500f;
	float losePower = 250f;
	
	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		Debug.Log("Its Barrel Hit");
		if (ExplosionObj) {
			ExplosionObj.SetActive(true);
			Invoke ("EnableFire",0.5f);
			Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
			foreach (Collider col in hitColliders) {
				if(col.GetComponent<StatusSniper>()){
					// Integer Random.Range excludes its maximum, so the force multiplier is 50 to
					// 149 and the last argument is 0 or 1.
					col.GetComponent<StatusSniper>().ApplyDamage(100, bullet.transform.forward* Random.Range(50,150),Random.Range(0,2));
					GameM.SendMessage("CallODFSB");
					Instantiate(Resources.Load("WhiteBlood"));
					base.OnHit(hit, bullet);
				}

			}
		}
		base.OnHit(hit, bullet);
	}
	void EnableFire(){
		FireObj.SetActive(true);
	}
}
