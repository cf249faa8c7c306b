/*
 * Moves a booster pickup along +z at 25 units per second while it is more than 50 units ahead of
 * the player. It is frozen while the game is stopped and disabled once the player is 50 units past
 * it. The distance check starts one second after each enable and then repeats every two seconds.
 */
using UnityEngine;

public class Checkbooster : MonoBehaviour {

	public Rigidbody _Currentboosterrigidbody;
	bool Movenow;
	GameObject Playerobj;
	Vector3 currentpos;
	Vector3 Playerpos;
	// Use this for initialization
	void Start () {
		if (Gamecontrol.Obj) {
			Playerobj=Gamecontrol.Obj.gameObject;
		}

	
	}

	void OnEnable()
	{
		Movenow = false;
		InvokeRepeating ("CheckPlayerDistance",1.0f,2.0f);
	}

	// Update is called once per frame
	void LateUpdate () {
	
		if (Gamecontrol.Gamestopnow) {
			_Currentboosterrigidbody.isKinematic=true;
			return;
		}
		else{
			_Currentboosterrigidbody.isKinematic=false;
		}

		if (Movenow) {
			_Currentboosterrigidbody.velocity=Vector3.forward*25.0f;
		}
	}


	void CheckPlayerDistance()
	{
		currentpos = transform.position;
		Playerpos = Playerobj.transform.position;
		if (currentpos.z < Playerpos.z - 50.0f) {
			CancelInvoke("CheckPlayerDistance");
			gameObject.SetActive(false);
		}


		if (currentpos.z > Playerpos.z + 50.0f) {
			Movenow=true;
		}
		else{
			Movenow=false;
		}

	}
}
