/*
 * Challenge list page. It shows unlocked challenges by hiding their lock objects, and starts a
 * challenge run by setting Menupage's mode flags and opening the upgrade page. The saved count
 * under Upgradepage.Totalchallengesunlocked decides both which locks hide and which challenge
 * numbers can be played. A locked challenge starts a purchase through AdManager instead.
 */
using UnityEngine;
using System.Collections.Generic;
public class Missionselectionpage : MonoBehaviour {

	public Animator Setanim;
	public GameObject Levelscontainer; 
	public static Missionselectionpage Obj;
	public GameObject Unlockallchallenges;
	public List<GameObject> Totallocks;
	void Awake()
	{ 
		Obj = this;     
		this.gameObject.SetActive(false); 
	}
	public void Missionselectionup()
	{ 
		this.gameObject.SetActive(true);  
		Setanim.SetTrigger("Setin");

		  CheckAllLevels();

		if (AdManager.instance) {
			AdManager.instance.RunActions(AdManager.PageType.LvlSelection, UIcontrol.Missionnumber, 0);  
		} 
	}

	public void CheckAllLevels()
	{
		for(int i=0;i<Totallocks.Count;i++)
		{
			// With a saved count of 3, locks 0, 1 and 2 are hidden; the others are left as they
			// are.
			if(i<PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
			{
				Totallocks[i].SetActive(false);
			} 
		}
	}

	public void MissionselectionDown()
	{
		Setanim.SetTrigger("Setout");
		Closepopup();
	}

	public void Challengeclicked(int Number)
	{
		if(Number< PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
		{
			Menupage.Missionmode = true;  
			UIcontrol.Missionnumber = Number;  
			Menupage.IsFromChallengespage = true;    
			// ShowUpgradepage only schedules Upgradeup 0.5 seconds ahead, so the flags set below
			// are in place before the upgrade page opens.
			this.ShowUpgradepage();   
			Menupage.Checkistwoway = false;  
			Menupage.Nightmode = false;
			// Random.Range(int,int) excludes the max, so Nightroll is 1..99 and night is chosen
			// for 71..99, about 29/99.
			int Nightroll = Random.Range(1,100); 
			if(Nightroll >70)
			{
				Menupage.Nightmode = true;
			}
			// Challenges above 4 always use two-way traffic.
			if(Number>4)
			{
				Menupage.Checkistwoway = true;
			}
				
		} 
		else
		{
			AdManager.instance.BuyItem(AdManager.iailap.levelduration, true);
		}
	}  

	public void ShowUpgradepage()
	{
		MissionselectionDown(); 
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
	}

	public void ShowMenunow()
	{ 
		MissionselectionDown();  
		Menupage.Obj.Invoke("Menupageup",0.5f);
	}

	public void Showmodenow()
	{ 
		MissionselectionDown();  
		Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
	} 
		
	public void Closepopup()
	{
		Menupage.Showfadeobj();
		this.Invoke("Disablenow",1);
	}

	void Disablenow()
	{ 
		this.gameObject.SetActive(false);
	}

}
