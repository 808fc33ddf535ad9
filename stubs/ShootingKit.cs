//-- Stand-in for the shooting kit's bullet classes (outside code): a bullet, and what it hits.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour {
	public virtual void OnHit (RaycastHit hit, AS_Bullet bullet) {}
}

public class AS_Bullet : MonoBehaviour {}
