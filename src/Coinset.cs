/*
 * Controls a pooled set of coins. On each enable it hides every coin, then shows a random leading
 * subset with restarted animations and starts a two-second distance check. The set drifts forward
 * at 25 units per second once it is over 100 units ahead of the player. It stops moving and
 * animating for good once within 50 units.
 */
using UnityEngine;

public class Coinset : MonoBehaviour {

	public GameObject[] Allcoins;
	public Animator[] Allanimators;
	
	public float Scalefactor=1.0f;
	GameObject Playerobj;
	public Rigidbody _Coinsetrigidbody;
	bool Movenow;

	Vector3 currentpos;
	Vector3 Playerpos;
	// Use this for initialization
	void Start () {
		if (Gamecontrol.Obj) {
			Playerobj=Gamecontrol.Obj.gameObject;
		}
	}

	void LateUpdate () {
		
		if (Gamecontrol.Gamestopnow) {
			_Coinsetrigidbody.isKinematic=true;
			return;
		}
		else
		{
			_Coinsetrigidbody.isKinematic=false;
		}
		
		if (Movenow) {
			_Coinsetrigidbody.velocity=Vector3.forward*25.0f;
		}
	}
		
	void OnEnable()
	{
		Resetelements ();
	}

	public void Resetelements()
	{
		for (int i=0; i<Allcoins.Length; i++) {
			Allcoins[i].transform.localScale=Vector3.zero;
		}
		// The bound is drawn again on every pass and its upper limit is exclusive, so with six
		// coins between two and five coins from the start of the array are shown.
		for (int i=0; i<Random.Range(2,Allcoins.Length); i++) {
			Allcoins[i].transform.localScale=Vector3.one*Scalefactor;
			Allanimators[i].enabled=true;
			Allanimators[i].Rebind();
		}

		Movenow = false;
		_Coinsetrigidbody.isKinematic=false;
		InvokeRepeating ("CheckPlayerDistance",1.0f,2.0f);

	}

	public void Disableanimators()
	{
		for (int i=0; i<Allanimators.Length; i++) {
			Allanimators[i].enabled=false;
		}
		_Coinsetrigidbody.isKinematic=true;
		Movenow = false;
	}

	void CheckPlayerDistance()
	{
		currentpos = transform.position;
		Playerpos = Playerobj.transform.position;
		// From here on the check is cancelled, so the set stays still until it is enabled again.
		if (currentpos.z < Playerpos.z + 50.0f) {
			CancelInvoke("CheckPlayerDistance");
			Disableanimators();
		}


		if (currentpos.z > Playerpos.z + 100.0f) {
			Movenow=true;
		}

	}
}
