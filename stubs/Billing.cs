//-- Stand-in for the app store's billing (not rebuilt): answers every purchase unpaid and changes nothing.
using UnityEngine;

public class Billing : MonoBehaviour {
	void PurchaseNoads () {
		Debug.Log("Purchase not made: no ads");
	}
	void PurchaseMoneyPurchase () {
		Debug.Log("Purchase not made: money pack");
	}
}
