/*
 * Spawns traffic, coin sets and boosters ahead of the player. Start finds the player's rigidbody
 * and sets three timers: vehicles and coins every AIgeneratetime seconds, boosters every 5
 * seconds, and a traffic increase every 60. Spawns happen only while the player moves faster than
 * 30. Vehicles come from Resources prefabs chosen by GetNumber or from Poolvehicles. Coin sets and
 * boosters stop at five, and existing ones are then moved forward for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AIvehilcecontrol : MonoBehaviour {

	public List<GameObject> Allvehilces;
	public List<GameObject> Coinsets;
	public List<GameObject> Boosters;
	public List<GameObject> Poolvehicles;
	public List<int> Vehicleindex;
	public List<Rigidbody> Allvehiclesrigidbodies;
	public GameObject Playerobj;
	public static AIvehilcecontrol Obj;
	public static bool Istwoway; 
	private Vector3 pos;
	public float Playerposx = 4.15f;
	/// <summary>
	/// Two-way mode places vehicles on one of these five x values; one-way mode picks any x within
	/// ±Playerposx.
	/// </summary>
	private float[] playerposxrandomvalues = {-4.64f,-2.2f,0.13f,2.5f,4.9f};
	float prevrandomposx;
	public float AIgeneratetime = 1;
	float offsetvalue;
	Rigidbody Playerrigidbody;
	private Vector3 coinpos;
	private Vector3 currentcoinpos;
	private float randomgap = 5;  
	bool Createsidebyside = true;
	private Vector3 Boosterpos;
	private Vector3 Currentboosterpos;
	/// <summary>
	/// The first booster goes 800 ahead. Each call then draws the gap for the next one, 1000..1499.
	/// </summary>
	float Boosteraddeddistance = 800; 
	bool Stopcreatingcoins;
	bool Stopcreatingboosters;
	int number;  
	void Awake()
	{
		Obj = this;  

		Istwoway = Menupage.Checkistwoway;
	}
	void Start () {
		AIgeneratetime = 1;  

		if(Istwoway)
		{
			AIgeneratetime = 0.8f;
		}
		if(Gamecontrol.Obj)
		{
			Playerobj = Gamecontrol.Obj.gameObject; 
		}  
		Playerrigidbody = Playerobj.GetComponent<Rigidbody>();
		this.InvokeRepeating("CheckPlayerspeed",1,AIgeneratetime);
		this.InvokeRepeating("CheckBoosters",1,5);
		this.InvokeRepeating("Moretraffic",1,60);
		CreateInitialVehicles();  
	} 

	void CheckPlayerspeed()
	{
		if( Playerrigidbody.velocity.magnitude > 30)
		{
			CreateVehiclenow();
			Createcoins();
		}
	} 

	void CheckBoosters()
	{
		if( Playerrigidbody.velocity.magnitude > 30)
		{ 
			CreateBoosters();
		}
	}

	void Update()
	{
 		
		if(Input.GetKeyDown(KeyCode.Space))
		{ 
			Moretraffic();
		}
	}


	void Moretraffic()
	{ 
		
				 // Each call shortens the spawn interval by 0.15, down to 0.45 (1, 0.85, 0.7,
				 // 0.55, 0.45). It then restarts the timer, since InvokeRepeating keeps the
				 // interval it was given.
				 AIgeneratetime -=0.15f;
				 randomgap -=5;
				 randomgap = Mathf.Clamp(randomgap,5,20);
				 AIgeneratetime = Mathf.Clamp(AIgeneratetime,0.45f,1);
				 this.CancelInvoke("CheckPlayerspeed");
				 this.InvokeRepeating("CheckPlayerspeed",1,AIgeneratetime); 
	}

	void CreateInitialVehicles()
	{
		// Places ten vehicles at 50, 100, ... 500 ahead, each 0.15 seconds later. offsetvalue then
		// pushes later spawns past that stretch.
		for(int i=0;i<10;i++)
		{
			StartCoroutine(Delaycreate(i));  
		} 
		
		offsetvalue = 500; 
	}

	IEnumerator Delaycreate(int indexvalue)
	{
		yield return new WaitForSeconds(0.15f);
		pos.z = Playerobj.transform.position.z + (50 * (indexvalue+ 1)); 
		if(!Istwoway)
		pos.x = UnityEngine.Random.Range(-Playerposx,Playerposx);
		else
		pos.x = playerposxrandomvalues[UnityEngine.Random.Range(0,playerposxrandomvalues.Length)];
				
		pos.y = 0.8f; 		
		GameObject Item = (GameObject)Instantiate(Resources.Load("Prefabs/Vehicle"+GetNumber()), pos, Quaternion.identity);
		Allvehilces.Add(Item);
		 
		Allvehiclesrigidbodies.Add(Item.transform.GetChild(0).GetComponent<Rigidbody>());
		if(Istwoway)
		{
			// In two-way mode, vehicles left of center get their MovingAICar Istwoway flag set.
			if(pos.x<0)
			{
				if(Item.transform.GetChild(0).GetComponent<MovingAICar>())
				Item.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway = true;
			}
		}
	}
	void Makesidebysidefalse()
	{
		Createsidebyside = true; 
	}

	void CreateVehiclenow()
	{
		// Example: randomgap 5 and offset 500 spawn a vehicle 505 ahead of the player.
		pos.z = Playerobj.transform.position.z + randomgap + offsetvalue;  
		if(!Istwoway)
		pos.x = UnityEngine.Random.Range(-Playerposx,Playerposx);
		else
		pos.x = playerposxrandomvalues[UnityEngine.Random.Range(0,playerposxrandomvalues.Length)];

		pos.y = 0.8f; 

		// The pool is searched only once it holds more than 20 entries. The first inactive entry
		// is moved, shown and removed from the pool; otherwise a new prefab is loaded.
		if(Poolvehicles.Count >20)							
		for(int i=0;i<Poolvehicles.Count;i++)
		{ 
				if(!Poolvehicles[i].activeSelf)
				{
					if(Istwoway)
					{
						if(pos.x<0)
						{
							if(Poolvehicles[i].GetComponent<MovingAICar>())
							Poolvehicles[i].GetComponent<MovingAICar>().Istwoway = true;
						}
					}
					Poolvehicles[i].transform.position = pos;
					Poolvehicles[i].SetActive(true);
					Poolvehicles.RemoveAt(i);
					return;
				} 
		}
		GameObject Item = (GameObject)Instantiate(Resources.Load("Prefabs/Vehicle"+GetNumber()), pos, Quaternion.identity);
		Allvehilces.Add(Item);
		Allvehiclesrigidbodies.Add(Item.transform.GetChild(0).GetComponent<Rigidbody>());
		if(Istwoway)
		{
			if(pos.x<0)
			{
				if(Item.transform.GetChild(0).GetComponent<MovingAICar>())
				Item.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway = true;
			}
		}
	}

	void Createcoins()
	{
		coinpos.z = Playerobj.transform.position.z + 250;   
		coinpos.x = UnityEngine.Random.Range(-Playerposx,Playerposx);
		if(!Stopcreatingcoins)
		{
		GameObject Item = (GameObject)Instantiate(Resources.Load("Coinset"), coinpos, Quaternion.identity);
		Coinsets.Add(Item);
			// After the fifth set, new sets stop. The first set more than 50 behind the player is
			// moved 250 ahead and reset; if none is behind, nothing moves this tick.
			if(Coinsets.Count>4)
			{
				Stopcreatingcoins = true;
			}
		}
		else
		{
			if(Coinsets.Count>0)
			{
				for(int i=0;i < Coinsets.Count; i++)
				{ 
					currentcoinpos = Coinsets[i].transform.position;
					if(currentcoinpos.z< Playerobj.transform.position.z - 50)
					{ 
						Coinsets[i].transform.position = coinpos;
						Coinsets[i].GetComponent<Coinset>().Resetelements();
						break;  
					}
				}
			}
		}
	}
	void CreateBoosters()
	{
		Boosterpos.z = Playerobj.transform.position.z + Boosteraddeddistance;
		Boosteraddeddistance = UnityEngine.Random.Range(1000,1500);
		Boosterpos.x = UnityEngine.Random.Range(-Playerposx,Playerposx);
		Boosterpos.y = 1;
		if(!Stopcreatingboosters)
		{
			GameObject Item = (GameObject)Instantiate(Resources.Load("Booster"), Boosterpos, Quaternion.identity);
			Boosters.Add(Item);
			if(Boosters.Count>4)
			{
				Stopcreatingboosters = true;
			}
		}
		else
		{
			if(Boosters.Count>0)
			{
				for(int i=0;i < Boosters.Count; i++)
				{ 
					 
					 
					// Reuses the first inactive booster; if all are active, none is placed.
					if(!Boosters[i].activeSelf)
					{ 
						Boosters[i].transform.position = Boosterpos;
						Boosters[i].transform.gameObject.SetActive(true); 
						break;  
					}
				}
			}
		}
	}

	int GetNumber()
	{
		// Range(1,12) yields 1..11. Up to 12 entries, a draw that matches an earlier entry is
		// redrawn once and kept without another check. Beyond 12 entries, draws are kept directly.
		// Every result is appended.
		if(Vehicleindex.Count>12)
		{
			number = UnityEngine.Random.Range(1,12); 
			Vehicleindex.Add(number);
		}
		else
		{
			if(Vehicleindex.Count>0)
			{
				number = UnityEngine.Random.Range(1,12); 
				 
				for(int i=0;i<Vehicleindex.Count;i++)
				{
					if(Vehicleindex[i] == number)
					{
						number = UnityEngine.Random.Range(1,12);
						break;
					} 
				}
				Vehicleindex.Add(number);
			}
			else
			{
				number = UnityEngine.Random.Range(1,12); 
				Vehicleindex.Add(number);
			}
		}
		return number;
	}
}
