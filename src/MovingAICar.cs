using UnityEngine;

/// <summary>
/// A traffic vehicle, on child 0 of a Prefabs/VehicleN. It drives along z at its own steady speed
/// (towards the player when Istwoway), is thrown aside while IsCrashed, and goes back to the pool
/// once the player has left it 50 units behind.
/// </summary>
public class MovingAICar : MonoBehaviour {

	public GameObject Bodyobj;
	public GameObject Scoretriggerobj;
	public bool Istwoway;
	public bool IsCrashed;
	public int Crashdirection;
	public float Speed=20.0f;
	Rigidbody _Carrigidbody;
	int Bodylayer;

	void Awake () {
		_Carrigidbody=GetComponent<Rigidbody>();
		Bodylayer=Bodyobj.layer;
	}

	/// <summary>
	/// Runs again each time the pool reuses this vehicle, so it starts afresh.
	/// </summary>
	void OnEnable () {
		IsCrashed=false;
		Bodyobj.layer=Bodylayer;
		Scoretriggerobj.SetActive(true);
		InvokeRepeating ("CheckPlayerDistance",1.0f,2.0f);
	}

	void FixedUpdate () {
		if (IsCrashed) {
			_Carrigidbody.velocity=Vector3.right*Crashdirection*20.0f;
			return;
		}
		if (Gamecontrol.Gamestopnow) {
			return;
		}
		_Carrigidbody.velocity=Vector3.forward*(Istwoway ? -Speed : Speed);
	}

	public void Resetrigidbody () {
		_Carrigidbody.velocity=Vector3.zero;
	}

	public void Makecrashfalse () {
		IsCrashed=false;
	}

	void CheckPlayerDistance () {
		if (transform.position.z < Gamecontrol.Obj.transform.position.z - 50.0f) {
			CancelInvoke("CheckPlayerDistance");
			Istwoway=false;
			gameObject.SetActive(false);
			AIvehilcecontrol.Obj.Poolvehicles.Add(gameObject);
		}
	}
}
