/*
 * Drives the player's bike. Steering comes from keys, on-screen lean buttons or device tilt, and
 * each physics step writes a forward speed to the rigidbody and clamps the bike between two side
 * limits. Static flags shared with other scripts (Gamestopnow, Intronow and the input flags) gate
 * both update loops, so nothing moves during the five-second intro or while the game is stopped.
 * Collisions cost health and knock AI cars aside, while triggers award overtakes, coins and
 * booster charge and count toward mission goals kept in UIcontrol. Stopgamenow and Resumegamenow
 * pair up to freeze and restore the player and every AI vehicle.
 */
using UnityEngine;

public class Gamecontrol : MonoBehaviour {
	
	public enum Controltype
	{
		Keys,
		Mobile
	}
	
	public Animator Playeranim;
	/// <summary>
	/// Steering value clamped to -1..1, shared as static state and reset to 0 on resume.
	/// </summary>
	public static float Steerinput=0;
	public static bool Leftlean;
	public static bool Rightlean;
	public static bool Accel;
	public static bool Deaccel;
	public static bool Boosterclicked;
	public Controltype _Controltype;
	
	public GameObject[] Coineffect;
	
	public static Gamecontrol Obj;
	public GameObject Nitroeffect;
	public AudioSource Bikesound;
	public AudioSource Nitrosound;
	public AudioSource Crashsound;
	public AudioSource Playervoicesource;
	public AudioClip[] Crashsounds;
	public AudioClip[] Playervoiceclips;
	
	/// <summary>
	/// Set by Stopgamenow and cleared by Resumegamenow; booster and coin sets read it to freeze
	/// their rigidbodies.
	/// </summary>
	public static bool Gamestopnow;
	public static bool Intronow;
	public static int Collectedcoins;
	/// <summary>
	/// Game distance: z travelled since Start divided by 4.
	/// </summary>
	public static float Travelleddistance;
	public Material[] Allbikematerials;
	public MeshRenderer Bikebody;
	public Rigidbody _Bikerigidbody;
	public float Health=100.0f;
	public bool IsBooster;
	UIcontrol _UIcontrolobj;
	public GameObject Fpsviewobj;
	public GameObject Playerobj;
	public GameObject Playerhands;
	public GameObject Chasisobj;
	public GameObject Shieldobj;
	public GameObject Bikemainbody;
	public GameObject Bikehandleobj;
	public Transform Rearwheel;
	public Transform Bikebodyobj;
	public Transform Handleobject;
	public Vector3 Fpsviewpos;
	public Camfollow _camfollowobj;
	public float Boostercount;
	/// <summary>
	/// Speed the bike is held at while a boost runs.
	/// </summary>
	float Boostermaxspeed;
	public float speed = 50.0f;
	public float Maxspeed=50.0f;
	public float Handlerotationlimit=15.0f;
	public Light Sportlightobj;
	float initialpos;
	bool Missionfinished;
	public bool Showhandle;
	Vector3 pos;
	Vector3 Wheelrot;
	float Lastxpos;
	/// <summary>
	/// Keeps the slow-down voice from replaying until the throttle is pressed again.
	/// </summary>
	bool Onlyonce;
	/// <summary>
	/// True while the bike is at either side limit; the chassis then levels out instead of leaning.
	/// </summary>
	public bool Reachedboundarieds;
	Vector3 Forcedir;
	Vector3 Handlerot;
	/// <summary>
	/// While true, collisions cost no health; it is set after a mission goal and during the shield
	/// time after a resume.
	/// </summary>
	bool Dontcrashnow;
	/// <summary>
	/// Set when the downward ray finds no ground and cleared on touching a Base object; while set,
	/// the velocity is not overwritten.
	/// </summary>
	bool IsInAir;
	// Use this for initialization
	void Awake () {
		// These flags are static, so they would keep values from an earlier run unless cleared
		// here.
		Boosterclicked = false;
		Deaccel = false;
		Accel = false;
		Rightlean = false;
		Leftlean = false;
	}
	void Start(){
		speed = 40.0f;
		Nitroeffect.SetActive (false);
		Intronow = true;
		// LateUpdate and FixedUpdate return early until Startnow clears Intronow five seconds
		// later.
		Invoke ("Startnow", 5.0f);
		if (UIcontrol.Obj) {
			_UIcontrolobj = UIcontrol.Obj;
		}
		if (Camfollow.Obj) {
			_camfollowobj=Camfollow.Obj;
		}
		// Starting value only; it is recomputed each time a boost begins.
		Boostermaxspeed = Maxspeed + 20.0f;
		Sportlightobj.gameObject.SetActive (false);
		if (Menupage.Nightmode) {
			Sportlightobj.gameObject.SetActive(true);
		}
		_Bikerigidbody=GetComponent<Rigidbody>();
		// Baseline for Travelleddistance.
		initialpos = transform.position.z;
		if (Showhandle) {
			if(Bikemainbody)
			{
			Bikemainbody.SetActive(true);
			}
			if(Bikehandleobj)
			{
			Bikehandleobj.SetActive(false);
			}
		}
	}
	
	
	void Startnow()
	{
		Bikesound.Play ();
		Intronow = false;
		PlayplayerRandomvoicenow (0,2);
		_Bikerigidbody.constraints=RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;
	}
	
	void LateUpdate () {

		// Left Control fills the booster bar at any time, even while stopped, because this check
		// comes before the early return.
		if (Input.GetKeyDown(KeyCode.LeftControl)) {
			Boostercount=100.0f;
			Boostercount = Mathf.Clamp(Boostercount,0.0f,100.0f);
			_UIcontrolobj.Boosterfillimg.fillAmount=Boostercount/100.0f;
		}

		if (Gamestopnow || Intronow) {
			return;
		}

		Rearwheel.Rotate (25.0f, 0, 0);
		_UIcontrolobj.Ingamedistancetravelled.text =Mathf.CeilToInt( Travelleddistance).ToString();

		_UIcontrolobj.Bikespeedtext.text=Mathf.CeilToInt(_Bikerigidbody.velocity.magnitude).ToString();
		// Missiontype 1 finishes on distance; reaching it makes the bike crash-proof and shows the
		// finish screen once, two seconds later.
		if (Menupage.Missionmode && Travelleddistance>=_UIcontrolobj.Distancetarget && _UIcontrolobj.Missiontype==1) {
			Dontcrashnow=true;
			if(!Missionfinished)
			{
				_UIcontrolobj.Invoke("ShowmissionFinished",2.0f);
				Missionfinished=true;
			}
		}

	}
	

	void FixedUpdate () {

		if (Gamestopnow || Intronow) {
			return;
		}


		if(_Controltype==Controltype.Keys)
		{
		Steerinput= Input.GetAxis("Horizontal");
		}
		if(_Controltype==Controltype.Mobile)
		{
		if(!UIcontrol.IsTilt)
		{
		// A held lean button moves the input 0.05 per physics step, so from 0 it reaches full lock
		// after 20 steps, or 0.4 s at a 0.02 s step.
		if (Leftlean) {
			Steerinput-= 0.05f;
			Steerinput=Mathf.Clamp(Steerinput,-1.0f,1.0f);
		} else if (Rightlean) {
			Steerinput+= 0.05f;
			Steerinput=Mathf.Clamp(Steerinput,-1.0f,1.0f);
		} else {
			// With no button held, the input returns to 0 in steps of 0.05 without overshooting;
			// for example 0.12 becomes 0.07, then 0.02, then 0.
			if(Steerinput>0.0f )
			{
				Steerinput-= 0.05f;
				if(Steerinput<0.0f)
				{
					Steerinput=0.0f;
				}
			}
			else
			{
				Steerinput+= 0.05f;
				if(Steerinput>0.0f)
				{
					Steerinput=0.0f;
				}
			}
		}
		}
			if(UIcontrol.IsTilt)
			{
				// Tilt is scaled by 5, so a sideways acceleration of 0.2 already gives full
				// steering.
				Steerinput=Input.acceleration.x*5.0f;
				Steerinput=Mathf.Clamp(Steerinput,-1.0f,1.0f);
			}
		}
		
		// Throttle adds 20 per second; without it, speed above 60 falls at the same rate, so lower
		// speeds are kept.
		if (Accel) {
			speed += 20.0f * Time.deltaTime;
			Onlyonce = false;
		} else {
			if(speed>60.0f)
			speed -= 20.0f * Time.deltaTime;
		}
		
		if (Deaccel) {
			
			speed -= 20.0f * Time.deltaTime;
			// The slow-down voice plays once when speed drops to 10 or below.
			if (speed <= 10.0f && !Onlyonce) {
				Onlyonce = true;
				PlayplayerSolovoicenow(2);
			}
		}

		pos=transform.position;

		if (_camfollowobj.Camviewvalue == 2) {
			// The sideways step shrinks as speed grows: at speed 40, full steering moves 1/(40/8)
			// = 0.2 units per step.
			pos.x=pos.x+Steerinput/(speed/8.0f);
		} else {
			pos.x=pos.x+Steerinput/(speed/8.0f);
		}

		if (!Reachedboundarieds) {
			// The chassis leans up to 20 degrees against the steering and eases toward that angle
			// at 3.5 times the step time.
			Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation, Quaternion.Euler (0.0f, 0.0f, Steerinput * -20.0f), 3.5f * Time.deltaTime);
		} else {
			Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation, Quaternion.Euler (0.0f, 0.0f,0.0f), 3.5f * Time.deltaTime);
		}

		// While the boost runs the speed may go above Maxspeed, up to Boostermaxspeed.
		if (!IsBooster) {
			speed=Mathf.Clamp (speed, 5.0f,Maxspeed);
		}
		// Only forward speed is imposed; the vertical velocity is kept from the rigidbody.
		Forcedir=Vector3.forward*speed;
		Forcedir.y=_Bikerigidbody.velocity.y;
		if (!IsInAir) {
			_Bikerigidbody.velocity=Forcedir;
		}
		// Road limits; the lean uses Reachedboundarieds on the next step, since it was computed
		// above.
		pos.x=Mathf.Clamp(pos.x,-6.22f,5.12f);
		if (pos.x <= -6.22f) {
			Reachedboundarieds=true;
		} else if (pos.x >= 5.12f) {
			Reachedboundarieds=true;
		}
		else
		{
			Reachedboundarieds=false;
		}
		// At the minimum speed of 5 the sideways move is not applied.
		if (speed > 5.0f) {
			transform.position = pos;
		}
		
		// For example, 400 units past the start reads as 100.
		Travelleddistance=(pos.z-initialpos)/4.0f;
		
		// Only the first-person view turns the handlebar, up to 20 degrees with the steering.
		if (_camfollowobj.Camviewvalue==3) {

			Handlerot=transform.localEulerAngles;
			Handleobject.transform.localRotation=Quaternion.Lerp(Handleobject.localRotation,Quaternion.Euler(Handlerot.x,Steerinput*20.0f,Handlerot.z),3.5f*Time.deltaTime);

		}


		// The bar drains 10 per second while the button is held, so a full bar lasts 10 seconds.
		if (Boosterclicked && Boostercount>0.0f) {

			Boostercount-=Time.deltaTime*10.0f;
			_UIcontrolobj.Boosterfillimg.fillAmount=Boostercount/100.0f;
			if(!IsBooster)
			{
				IsBooster=true;
				_camfollowobj.Boostereffect.SetActive(true);
				Nitroeffect.SetActive(true);
				PlayplayerRandomvoicenow(3,5);
				// Fixed once at the start of a boost as current speed plus 20, kept between
				// Maxspeed and Maxspeed + 20; with Maxspeed 50 and speed 45 it is 65.
				Boostermaxspeed=speed+20.0f;
				Boostermaxspeed=Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed+20.0f);
				if(!Nitrosound.isPlaying)
				{
					Nitrosound.Play();
				}
			}

			speed=Boostermaxspeed;
		}
		else 
		{
			// When the button is released or the bar runs dry, the boost ends and the next step
			// clamps speed back to Maxspeed.
			if(IsBooster)
			{
				_camfollowobj.Boostereffect.SetActive(false);
				Nitroeffect.SetActive(false);
				IsBooster=false;
				if(Nitrosound.isPlaying)
				{
					Nitrosound.Stop();
				}
			}
		}

		// Only a miss of the 2-unit downward ray acts: it marks the bike airborne and schedules
		// Downforce half a second later.
		if (Physics.Raycast (transform.position,transform.up*-1.0f,out hit,2.0f)) {
			
		}
		else
		{
			if(!IsInAir)
			{
				IsInAir=true;
				Invoke("Downforce",0.5f);
			}
		}

	}

	void Checkcoineffect()
	{
		// Activates the first inactive effect in the pool; if all are active, no effect is shown.
		for (int i=0; i<Coineffect.Length; i++) {
			if(!Coineffect[i].activeSelf)
			{
				Coineffect[i].SetActive(true);
				break;
			}
		}
	}
	
	RaycastHit hit;
	void OnCollisionEnter(Collision col)
	{
		// An AI car costs 100 health, which ends the run from full health unless Dontcrashnow is
		// set.
		if (col.transform.CompareTag ("AI")) {
			Crashsound.clip=Crashsounds[Random.Range(0,Crashsounds.Length)];
			Crashsound.Play();
			if(!Dontcrashnow)
			{
			Health-=100.0f;
			}
			Camfollow.Obj.Cameranim.SetTrigger("Shakenow");
			if(col.transform.GetComponent<MovingAICar>())
			{
				col.transform.GetComponent<MovingAICar>().Bodyobj.layer=9;
				col.transform.GetComponent<MovingAICar>().Resetrigidbody();
				// The crash side comes from the contact point's x: below 0 gives -1, otherwise 1.
				if(col.contacts[0].point.x<0.0f)
				{
					col.transform.GetComponent<MovingAICar>().Crashdirection=-1;
				}
				else
				{
					col.transform.GetComponent<MovingAICar>().Crashdirection=1;
				}
				col.transform.GetComponent<MovingAICar>().IsCrashed=true;
				col.transform.GetComponent<MovingAICar>().Invoke("Makecrashfalse",1.0f);
			}
			if(Health<=0.0f)
			{
				Stopgamenow();
				_UIcontrolobj.Ingamecontrols.SetActive(false);
				_UIcontrolobj.Glasseffectimage.SetActive(true);
				// Single player shows the resume page after two seconds; multiplayer resumes by
				// itself after two seconds.
				if(!Menupage.IsMultiplayer)
				{
				_UIcontrolobj.Invoke("Showresumepage",2.0f);
				}
				else
				{
					Invoke("Resumegamenow",2.0f);
				}
			}
			PlayplayerRandomvoicenow(8,11);
		}
		else if(col.transform!=null && !col.transform.CompareTag ("Base") && !IsBooster)
		{
			if(!Dontcrashnow)
			{
			Health-=10.0f;
			}
			Camfollow.Obj.Cameranim.SetTrigger("Shakeslight");
		}

		if (col.transform.CompareTag ("Base") && IsInAir) {
			IsInAir=false;
			Camfollow.Obj.Cameranim.SetTrigger("Shakenow");
		}
	}
	
	public void Stopgamenow()
	{
		// Returns on repeat calls, so the stop steps and the delayed AI freeze run once per stop.
		if (Gamestopnow) {
			return;
		}

		_Bikerigidbody.isKinematic = true;
		Gamestopnow = true;
		Bikesound.Stop ();
		Nitrosound.Stop ();
		Nitroeffect.SetActive (false);

		if (Menupage.IsMultiplayer) {
			Debug.Log("Exists in this....multiplayer"+_UIcontrolobj._AIplayerref.name);
		}
		Invoke ("Makeallplayersstatic", 1.0f);

	}
	
	void Downforce()
	{
		Debug.Log("Exist in downforce....");
		_Bikerigidbody.AddForce((_Bikerigidbody.mass*50.0f)*Vector3.up*-1.0f,ForceMode.Impulse);
	}


	void Makeallplayersstatic()
	{
		// Runs one second after a stop, so AI vehicles keep moving briefly before they freeze.
		for (int i=0; i<AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic=true;
		}
	}

	int Overtakescore;
	int Overtakecount;

	void OnTriggerEnter(Collider col)
	{
		// An overtake trigger is hidden so it counts once; it scores 3 to 9 and adds 10 to the
		// booster.
		if (col.transform.CompareTag ("Scoretrigger")) {
			col.gameObject.SetActive(false);
			Overtakescore=Random.Range(3,10);
			UIcontrol.Obj.ShowScoretext(Overtakescore);
			Boostercount+=10.0f;
			Boostercount = Mathf.Clamp(Boostercount,0.0f,100.0f);
			_UIcontrolobj.Boosterfillimg.fillAmount=Boostercount/100.0f;
			_UIcontrolobj.Overtakenvehiclecount++;
			// Missiontype 2 counts overtakes of vehicles whose name contains Heavy.
			if(Menupage.Missionmode && col.transform.name.Contains("Heavy") && _UIcontrolobj.Missiontype==2)
			{
				_UIcontrolobj.OvertakeHeavyvehilcecount++;
				if(_UIcontrolobj.OvertakeHeavyvehilcecount>=_UIcontrolobj.Overtakevehicletarget)
				{
					Dontcrashnow=true;
					if(!Missionfinished)
					{
						_UIcontrolobj.Invoke("ShowmissionFinished",2.0f);
						Missionfinished=true;
					}
				}


			}
			// Overtakecount counts the overtakes, so this voice plays on the first and every tenth
			// one after it when it is worth more than 6.
			if(Overtakescore>6 && Overtakecount%10==0)
			{
				PlayplayerSolovoicenow(5);
			}
			Overtakecount++;

		}
		
		if (col.transform.CompareTag ("Coin")) {
			
			// The coin is hidden by scaling it to zero, as Coinset does, so its object stays
			// active.
			col.transform.localScale=Vector3.zero;
			Checkcoineffect();
			Collectedcoins++;
			UIcontrol.Obj.Showcollectedcoins();

			// Missiontype 0 counts coins, but only when a coin target is set.
			if(_UIcontrolobj.Coinstarget>0 && Menupage.Missionmode)
			{
				_UIcontrolobj.Collectedcoincount++;
				if(_UIcontrolobj.Collectedcoincount>=_UIcontrolobj.Coinstarget && _UIcontrolobj.Missiontype==0)
				{
					Dontcrashnow=true;
					if(!Missionfinished)
					{
						_UIcontrolobj.Invoke("ShowmissionFinished",2.0f);
						Missionfinished=true;
					}

				}
			}

			// Collectedcoins is a static running total, so every 20th coin plays voice 6.
			if(Collectedcoins%20==0)
			{
				PlayplayerSolovoicenow(6);
			}
		}

		if (col.transform.CompareTag ("Booster")) {

			// A booster pickup adds 30, capped at 100.
			Boostercount+=30.0f;
			Boostercount = Mathf.Clamp(Boostercount,0.0f,100.0f);
			_UIcontrolobj.Boosterfillimg.fillAmount=Boostercount/100.0f;
			col.gameObject.SetActive(false);
			if(_UIcontrolobj.Missiontype==4 && Menupage.Missionmode)
			{
				_UIcontrolobj.Boosercollectcount++;
				if(_UIcontrolobj.Boosercollectcount>=_UIcontrolobj.Boostercollecttarget)
				{
					Dontcrashnow=true;
					if(!Missionfinished)
					{
						_UIcontrolobj.Invoke("ShowmissionFinished",2.0f);
						Missionfinished=true;
					}
				}
			}
			PlayplayerSolovoicenow(6);

		}

		// A checkpoint finishes the mission whatever its type.
		if (col.transform.CompareTag ("Checkpoint")) {
			Dontcrashnow=true;
					if(!Missionfinished)
					{
						_UIcontrolobj.Invoke("ShowmissionFinished",2.0f);
						Missionfinished=true;
					}

		}

		if (col.transform.CompareTag ("Multiplayercheckpoint")) {

			// If the position count is below 2 after this increment, Challengefailed is cleared.
			_UIcontrolobj.Playerpostion++;
			if( _UIcontrolobj.Playerpostion<2)
			{
				_UIcontrolobj.Challengefailed=false;
			}
			if(!Missionfinished)
			{
				_UIcontrolobj.Invoke("ShowmultiplayerLevelfinished",2.0f);
				Missionfinished=true;
			}



		}

	}
	

	/// <summary>
	/// Timed boost: speed is 90 for 7 seconds, then 70; a repeat call restarts the 7 seconds.
	/// </summary>
	public void Enablebooster()
	{
		speed=90.0f;
		CancelInvoke("Resetbooster");
		Invoke ("Resetbooster", 7.0f);
		IsBooster = true;
	}

	public void Resetbooster()
	{
		speed=70.0f;
		IsBooster = false;
	}

	/// <summary>
	/// Undoes Stopgamenow and Makeallplayersstatic, refills health, clears input and gives three
	/// seconds of shield with no crash damage.
	/// </summary>
	public void Resumegamenow()
	{
		for (int i=0; i<AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic=false;
		}
		_UIcontrolobj.Ingamecontrols.SetActive(true);
		_UIcontrolobj.Glasseffectimage.SetActive(false);
		_Bikerigidbody.isKinematic = false;
		Gamestopnow = false;
		Bikesound.Play ();
		Health = 100.0f;
		Shieldobj.SetActive (true);
		Dontcrashnow = true;
		Invoke ("Disableshieldnow", 3.0f);
		Boosterclicked = false;
		Deaccel = false;
		Accel = false;
		Rightlean = false;
		Leftlean = false;
		Chasisobj.transform.rotation=Quaternion.Euler (0.0f, 0.0f, 0.0f);
		Steerinput = 0.0f;
		if (Menupage.IsMultiplayer) {
			_UIcontrolobj._AIplayerref._Bikerigidbody.isKinematic = false;
		}
	}

	void Disableshieldnow()
	{
		Shieldobj.SetActive (false);
		Dontcrashnow = false;
	}

	/// <summary>
	/// Random.Range excludes maxindex, so (8,11) picks clip 8, 9 or 10; nothing plays while a voice
	/// is already playing.
	/// </summary>
	void PlayplayerRandomvoicenow(int minindex,int maxindex)
	{
		if (!Playervoicesource.isPlaying) {
			Playervoicesource.clip = Playervoiceclips [Random.Range (minindex,maxindex)];
			Playervoicesource.Play ();
		}
	}

	void PlayplayerSolovoicenow(int Index)
	{
		if (!Playervoicesource.isPlaying) {
			Playervoicesource.clip = Playervoiceclips [Index];
			Playervoicesource.Play ();
		}
	}
}
