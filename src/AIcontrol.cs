/*
 * Drives one computer-controlled bike along z. Start draws a random top speed, and five seconds
 * later Startnow ends the intro, freezes vertical position and rotation, and starts a repeating
 * booster. LateUpdate turns the lean flags into steering and changes speed. FixedUpdate casts rays
 * to pick a lean when an AI-tagged object is ahead, then shifts x and sets the forward velocity.
 * The steering, lean and throttle flags are static, so all instances share them.
 */
using UnityEngine;
using UnityEngine.UI;
public class AIcontrol : MonoBehaviour
{
	public enum Controltype
	{
		Keys ,
		Mobile,
		
	}


	/// <summary>
	/// Kept in -1..1. In FixedUpdate, negative values move the bike toward lower x.
	/// </summary>
	public static float Steerinput =0;
	public Animator Playeranim;
	public static bool Leftlean; 
	public static bool Rightlean; 
	public static bool Accel; 
	public static bool Deaccel;
	public static bool Boosterclicked;  
	public  Controltype _Controltype;
	public GameObject[] Coineffect;
	public static AIcontrol Obj;
	public GameObject Nitroeffect;
	public AudioSource Bikesound;
	public AudioSource Nitrosound;
	public AudioSource Crashsound;
	public AudioSource Playervoicesource;
	public float Health = 100; 
	public float speed = 50;
	public float Maxspeed = 50;
	public float Handlerotationlimit = 15;  
	public AudioClip[] Crashsounds;
	public AudioClip[] Playervoiceclips;
	public static bool Intronow;
	public static int Collectedcoins;  
	public static float Travelleddistance;
	public Rigidbody _Bikerigidbody;  
	public bool IsBooster;
	UIcontrol _UIcontrolobj;  
	public GameObject Fpsviewobj;
	public GameObject Playerobj;
	public GameObject Playerhands;
	public GameObject Chasisobj;
	public GameObject Shieldobj;
	public Transform Rearwheel;
	public Transform Bikebodyobj;
	public Transform Handleobject;
	public Vector3 Fpsviewpos; 
	public float Boostercount;
	private float Boostermaxspeed;
	public Light Sportlightobj;
	public GameObject RaycastForward;
	public GameObject RaycastLeft;
	public GameObject RaycastRight;
	float Initialpos;
	private Vector3 pos;
	private Vector3 Wheelrot;
	float Lastxpos;  
	bool Onlyonce;
	public bool CheckLeftandRight;
	public bool TakeLeftlean;
	public bool TakeRightlean;
	bool Checkedges;
	RaycastHit hit;  
	private Vector3 Forcedir;
	Vector3 Handlerot;
	bool Dontcrashnow;	 
	public bool IsInAir;
	private int Overtakescore;
	private int Overtakecount;
	/***********************************Monobehaviour functions************************/ 
	void Awake()
	{ 
		
		
	} 
	void Start()
	{
		speed = 30;
		// Random.Range(int,int) excludes the max, so this draws 5..8 and Maxspeed becomes 50, 60,
		// 70 or 80.
		Maxspeed = Random.Range(5,9); 
		Maxspeed *= 10; 
		Nitroeffect.SetActive(false);
		Intronow = true;
		Boosterclicked = false;
		this.Invoke("Startnow",5); 
		Boostermaxspeed = Maxspeed + 20;
		Sportlightobj.gameObject.SetActive(false);
		if(Menupage.Nightmode)
		{ 
			Sportlightobj.gameObject.SetActive(true);
		}
		
		_Bikerigidbody = this.GetComponent<Rigidbody>(); 
		Accel = true;
		Initialpos = transform.position.z;
		 
	} 
	void Startnow()
	{ 
		Bikesound.Play();
		Intronow = false;

		_Bikerigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;

		this.InvokeRepeating("Enablebooster",30,45);

		PlayplayerRandomvoicenow(0,2);

	} 
	void LateUpdate()
	{   
		  
		if(Gamecontrol.Gamestopnow || Intronow)return; 

		 
		if(Leftlean)
		{
			// The step grows with speed: at speed 50 each frame moves Steerinput by 0.5, so a full
			// lean is reached in two frames.
			Steerinput -= (speed/100);
			Steerinput = Mathf.Clamp(Steerinput,-1,1); 
		} 
		if(Rightlean)
		{
			Steerinput += (speed/100);
			Steerinput = Mathf.Clamp(Steerinput,-1,1); 
		}


		
		if(Accel)
		{
			speed += 10 * Time.deltaTime; 
			Onlyonce = false;
		} 
		else 
		{
			if(speed > 60)
			{
				speed -= 10 * Time.deltaTime; 
				
			}
		}

		if(Deaccel)
		{ 
			speed -=10 * Time.deltaTime;  
			if(speed <= 10 && !Onlyonce)
			{
				Onlyonce = true;
				PlayplayerSolovoicenow(2);
			}
		} 	

		Rearwheel.transform.Rotate(25,0,0); 



	}

	void FixedUpdate()
	{  
		if(Gamecontrol.Gamestopnow || Intronow)return;
		//---------------------------------------------------------------->  

		pos = transform.position;
		// Only a hit tagged AI within 15 units turns on lane checking. Any other hit leaves the
		// flags as they are, and no hit clears them and eases Steerinput toward 0.
		if(Physics.Raycast(RaycastForward.transform.position, RaycastForward.transform.forward, out hit,15))
		{
			if(hit.transform.CompareTag("AI"))
			{
 			 
				CheckLeftandRight = true;
			}
		}
		else
		{
			CheckLeftandRight = false;
			Rightlean = Leftlean = false;
			Checkedges= false;
			Steerinput = Mathf.Lerp(Steerinput,0,10 * Time.deltaTime);
		}

		if(CheckLeftandRight)
		{

			// A layer 13 object within 2 units on the right forces a left lean, and one on the
			// left forces a right lean; if both hit, the second check wins. Checkedges stays set
			// until the forward ray misses.
			if(Physics.Raycast(transform.position, transform.right, out hit,2 )) 
			{ 

				if(hit.transform.gameObject.layer==13)
				{
					TakeLeftlean = true;
					TakeRightlean = false;
					Rightlean = false;
					Leftlean = true;
					Checkedges= true;
				} 
			}  
			if(Physics.Raycast(transform.position, transform.right*-1, out hit,2)) 
			{
				if(hit.transform.gameObject.layer==13)
				{ 
					TakeLeftlean = false;
					TakeRightlean = true;
					Leftlean = false;
					Rightlean = true;
					Checkedges= true;
				} 
			}  

			// The left ray's result overwrites both Take flags, so the final choice follows
			// RaycastLeft alone: a hit leans right, and no hit leans left.
			if(!Checkedges)
			{
				//---------------------------------> 
				if(Physics.Raycast(RaycastRight.transform.position, RaycastRight.transform.forward, out hit,15))
				{  
					TakeLeftlean = true;
					TakeRightlean = false;
				} 
				else
				{
					TakeLeftlean = false;
					TakeRightlean = true;
					
				}
				//---------------------------------> 
				if(Physics.Raycast(RaycastLeft.transform.position, RaycastLeft.transform.forward, out hit,15))
				{  
					TakeRightlean = true;
					TakeLeftlean = false;
				} 
				else
				{
					TakeRightlean = false;
					TakeLeftlean = true;
					
				} 
				//--------------------------------->  
				if(TakeLeftlean)
				{
					Leftlean = true;
					Rightlean = false;
				}
				if(TakeRightlean)
				{
					Rightlean = true;
					Leftlean = false;
				} 
			} 
		}


		// The sideways step shrinks as speed grows: Steerinput 1 moves x by 0.2 at speed 40 and by
		// 0.1 at speed 80.
		pos.x += Steerinput/(speed/8);
		pos.x = Mathf.Clamp(pos.x,-4.64f,4.9f); 
		
		Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation,Quaternion.Euler(0,0,Steerinput * -20),3 * Time.deltaTime);
		// The clamp is skipped during a booster, so speed can exceed Maxspeed.
		if(!Boosterclicked)
		speed = Mathf.Clamp(speed,5,Maxspeed); 

		Forcedir = Vector3.forward * speed;
		Forcedir.y = _Bikerigidbody.velocity.y;

		// While airborne, the velocity is left to physics. Touching an object tagged Base clears
		// IsInAir.
		if(!IsInAir)
		{
			_Bikerigidbody.velocity = Forcedir;
		}


		if(Mathf.Abs(pos.x)<10)
		{
			transform.position = pos;

		}
		 
		// The distance is divided by 4, so 400 units forward reads as 100.
		Travelleddistance = (pos.z - Initialpos)/4;

		// Boostercount drains 10 per second and drives the fill image as a 0..1 fraction of 100.
		if(Boosterclicked && Boostercount >0)
		{
			Boostercount -= (Time.deltaTime * 10); 
			_UIcontrolobj.Boosterfillimg.fillAmount = (Boostercount/100); 
			if(!IsBooster)
			{ 
				IsBooster = true; 
				Nitroeffect.SetActive(true);
				PlayplayerRandomvoicenow(3,5);
				Boostermaxspeed = speed +20;
				// Example: speed 50 with Maxspeed 80 gives 70, which the clamp raises to 80.
				Boostermaxspeed = Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed + 20);
			}
			speed = Boostermaxspeed;
			  
		}
		else
		{
			if(IsBooster)
			{ 
				Nitroeffect.SetActive(false);
				IsBooster = false;
			} 
		}

	}

	void Checkcoineffect()
	{
		for(int i=0;i<Coineffect.Length;i++)
		{
			if(!Coineffect[i].activeSelf)
			{
				Coineffect[i].SetActive(true);
				break;
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{  
		if(col.transform.CompareTag("AI"))
		{
 
			  // Deaccel guards the timer, so repeated hits within two seconds don't queue extra
			  // Accelarateagain calls.
			  if(!Deaccel)
			{
			  	Deaccel = true; 

				this.Invoke("Accelarateagain",2);
			} 
			PlayplayerRandomvoicenow(8,11);

 
		}
		else if(col.transform!=null)
		{
			if(!col.transform.CompareTag("Base"))
			{
				// Each non-Base hit costs 10 health unless IsBooster or Dontcrashnow is set.
				if(!IsBooster && !Dontcrashnow)
				{
					Health -=10;
					
			}}
		} 
		if(col.transform.CompareTag("Base"))
		{
			if(IsInAir)
			{
				IsInAir = false;
			}
		}
	}

	void Accelarateagain()
	{
		Accel = true; 
		Deaccel = false;
	}

	void Downforce()
	{
		Debug.Log("Exist in downforce....");
		// An impulse of mass times 50 changes velocity by 50 downward, whatever the mass.
		_Bikerigidbody.AddForce((_Bikerigidbody.mass*50)*Vector3.up *-1,ForceMode.Impulse);
	}
  
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.CompareTag("Multiplayercheckpoint"))
		{
			if(UIcontrol.Obj)
			{
				UIcontrol.Obj.Playerpostion +=1;
				// Playerpostion lives on the shared UIcontrol, so every bike's crossing counts.
				// Only the crossing that brings it to exactly 1 fails the challenge.
				if(UIcontrol.Obj.Playerpostion ==1)
				{
					UIcontrol.Obj.Challengefailed = true;
					UIcontrol.Obj.Invoke("ShowmultiplayerLevelfinished",2f);
				}

			}
		} 
	} 

	/*********************************************Extra functions********************************************************/
 

	public void Enablebooster()
	{
		speed = Boostermaxspeed;
		Maxspeed = Boostermaxspeed;
		Boosterclicked = true;
		Nitroeffect.SetActive(true);
		// Cancelling first makes a repeat call restart the 4-second window instead of stacking
		// resets.
		this.CancelInvoke("Resetbooster");
		this.Invoke("Resetbooster",4);
	} 

	public void Resetbooster()
	{ 
		speed = 40;             
		Maxspeed = Boostermaxspeed - 20;
		Boosterclicked = false;
		Nitroeffect.SetActive(false); 
	}
 
	void Disableshieldnow()
	{
		Shieldobj.SetActive(false); 
		Dontcrashnow = false;
	}

	void PlayplayerRandomvoicenow(int minindex, int maxindex)
	{
		
	}

	void PlayplayerSolovoicenow(int Index)
	{ 
		
	}

}
