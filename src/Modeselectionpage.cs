/*
 * Mode selection page that routes to the day/night popup, the challenge list, multiplayer or the
 * menu. Opening it clears Menupage's origin, mission and multiplayer flags, so a later menu start
 * reopens none of those pages. Leaving it schedules the next page after 0.5 seconds and disables
 * this page one second after its out animation.
 */
using UnityEngine;

public class Modeselectionpage : MonoBehaviour {

	public  Animator Setanim;
	public static Modeselectionpage Obj;
	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive(false); 
	}
	public void Modeselectionup()
	{
		this.gameObject.SetActive(true); 
		Setanim.SetTrigger("Setin");
		Menupage.IsFromChallengespage = false;
		Menupage.IsFromDayNightmodepage = false;
		Menupage.Missionmode = false;
		Menupage.IsMultiplayer = false; 
	}
	public void ModeselectionDown()
	{ 
		Setanim.SetTrigger("Setout");
		Closepopup();
	}

	public void ShowDayNightmodeselection()
	{
		Daynightmodeselection.Obj.Invoke("Daynightpopup",0.5f); 
		this.ModeselectionDown(); 
	}

	public void ShowChallengeselection()
	{ 
		Missionselectionpage.Obj.Invoke("Missionselectionup",0.5f); 
		this.ModeselectionDown(); 
	}


	public void Multiplayerbuttonclick()
	{ 
		Menupage.Checkistwoway = false;  
		Menupage.Nightmode = false;
		// Night when Nightroll is 41..99 (59 of 99). Twowayroll is 1..9, so two-way for 5..9
		// (5 of 9).
		int Nightroll = Random.Range(1,100); 
		int Twowayroll = Random.Range(1,10);
		if(Nightroll >40)
		{
			Menupage.Nightmode = true;
		}
		if(Twowayroll>4)
		{
			Menupage.Checkistwoway = true;
		} 
		// Multiplayer skips the day/night popup and goes straight to upgrades with the random
		// settings above.
		Menupage.IsMultiplayer = true;
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
		this.ModeselectionDown(); 
	}

	public void ShowMenunow()
	{  
		ModeselectionDown(); 
		Menupage.Obj.Invoke("Menupageup",0.5f);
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
