/*
 * Positions a camera behind the player bike and switches among three views. Views 1 and 2 are
 * detached chase views that differ in height, distance, pitch and field of view. View 3 parents
 * the camera to the bike's Fpsviewobj, and LateUpdate stops moving it. Start takes the player from
 * Gamecontrol.Obj, so that instance must exist first. A forward ray from the camera drives
 * Loopcontrol: an object tagged Attachtrack places the next track piece and is hidden, so it fires
 * only once.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour {

	public float Height=2;
	public float Distance=5;
	public GameObject Player;
	public Animator Cameranim;
	/// <summary>
	/// Set in Awake, so it is ready when Gamecontrol.Start reads it.
	/// </summary>
	public static Camfollow Obj;
	public Camera _Camobj;
	/// <summary>
	/// 1 and 2 are the chase views and 3 is the first-person view; Checkcamveiew cycles through
	/// them.
	/// </summary>
	public int Camviewvalue=1;
	Gamecontrol Gamecontrolref;
	public GameObject Boostereffect;
	Vector3 pos;
	float xrot;
	int Fieldofview;
	Vector3 rot;
	RaycastHit hit;
	void Awake()
	{
		Obj = this;
	}

	// Use this for initialization
	void Start () {
	
		if (Gamecontrol.Obj) {
			Player = Gamecontrol.Obj.gameObject;
			Gamecontrolref=Gamecontrol.Obj;
		}
		Camviewvalue = 1;
		Camview1 ();
		Boostereffect.SetActive (false);
	}
	
	void LateUpdate () {
		pos=Player.transform.position;
 		pos.y =pos.y+Height;
		pos.z =pos.z-Distance;
		// Views 2 and 3 hold the camera on x = 0, so only view 1 follows the bike sideways.
		if(Camviewvalue!=1)
		{
			pos.x=0f;
		}
		else
		{
			pos.x=Player.transform.position.x;
		}
		// In view 3 the camera is a child of Fpsviewobj and moves with it, so the computed
		// position is not applied.
		if (Camviewvalue != 3) {
			transform.position = pos;
		}

		// The ray is 50 units long along world +z. With Distance 7 it meets a marker lying less
		// than about 43 units ahead of the bike.
		if (Physics.Raycast (transform.position, Vector3.forward, out hit,50.0f)) {
			if(hit.transform.tag=="Attachtrack")
			{
				Loopcontrol.Obj.Addtracknow();
				hit.transform.gameObject.SetActive(false);
			}
		}


	}

	void Camview1()
	{
		xrot = 3f;
		Height = 1.75f;
		Distance = 7f;
		Fieldofview = 45;
		_Camobj.fieldOfView = Fieldofview;
		transform.eulerAngles = Vector3.zero;
		rot = transform.eulerAngles;
		rot.x = xrot;
		transform.eulerAngles = rot;
		Gamecontrolref.Playeranim.gameObject.SetActive (true);
		Gamecontrolref.Playerhands.gameObject.SetActive (false);
		if (Gamecontrolref.Showhandle)
		{
		Gamecontrolref.Bikemainbody.SetActive (true);
		
			Gamecontrolref.Bikehandleobj.SetActive (false);
		}
		Gamecontrolref.Bikebodyobj.transform.localPosition = Vector3.zero;
		transform.parent = null;
	}

	void Camview2()
	{
		xrot = 9f;
		Height = 5f;
		Distance = 12.5f;
		Fieldofview = 40;
		_Camobj.fieldOfView = Fieldofview;
		transform.eulerAngles = Vector3.zero;
		rot = transform.eulerAngles;
		rot.x = xrot;
		transform.eulerAngles = rot;
		Gamecontrolref.Playeranim.gameObject.SetActive (true);
		Gamecontrolref.Playerhands.gameObject.SetActive (false);
		if (Gamecontrolref.Showhandle)
		{
		Gamecontrolref.Bikemainbody.SetActive (true);
		
			Gamecontrolref.Bikehandleobj.SetActive (false);
		}
		Gamecontrolref.Bikebodyobj.transform.localPosition = Vector3.zero;
		transform.parent = null;
	}

	void Camview3()
	{
		xrot = 4.5f;
		Fieldofview = 40;
		_Camobj.fieldOfView = Fieldofview;
		rot.x = xrot;
		transform.eulerAngles = rot;
		transform.parent = Gamecontrolref.Fpsviewobj.transform;
		Gamecontrolref.Playeranim.gameObject.SetActive (false);
		Gamecontrolref.Playerhands.gameObject.SetActive (true);
		if (Gamecontrolref.Showhandle) 
		{
		Gamecontrolref.Bikemainbody.SetActive (false);
		
			Gamecontrolref.Bikehandleobj.SetActive (true);
		}
		Gamecontrolref.Bikebodyobj.transform.localPosition = Gamecontrolref.Fpsviewpos;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		// Entering view 3 hides the camera help prompt and stores the Camhelp key the first time.
		if (UIcontrol.Obj.Camerahelpobj.activeSelf) {
			UIcontrol.Obj.Camerahelpobj.SetActive(false);
			if(!PlayerPrefs.HasKey("Camhelp"))
			{
				PlayerPrefs.SetString("Camhelp","true");
			}
		}

	}


	public void Checkcamveiew()
	{
		// Cycles 1 → 2 → 3 → 1; any value of 3 or more wraps to 1.
		if (Camviewvalue < 3) {
			Camviewvalue++;
		} else {
			Camviewvalue=1;
		}

		if (Camviewvalue == 1) 
		{
			Camview1();
		}
		else if (Camviewvalue == 2) 
		{
			Camview2();
		}
		else
		{
			Camview3();
		}
	}

}
