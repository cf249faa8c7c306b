/*
 * Popup for choosing day or night and one-way or two-way traffic, writing the choice into
 * Menupage's static flags. Awake registers the singleton and hides the object, and Daynightpopup
 * shows it with its four mode buttons. Picking a way sets both flags and schedules the upgrade
 * page 0.5 seconds later. This popup then animates out, shows the fade object and disables itself
 * after one second.
 */
using UnityEngine;

public class Daynightmodeselection : MonoBehaviour {

	public Animator Setanim;
	public  static Daynightmodeselection Obj;

	public GameObject Daymodeoneway;
	public GameObject Daymodetwoway;
	public GameObject Nightmodeoneway;
	public GameObject Nightmodetwoway;

	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive(false); 
	}
	public void Daynightpopup()
	{
		this.gameObject.SetActive(true); 
		Setanim.SetTrigger("Setin"); 
		Daymodeoneway.SetActive(true);
		Daymodetwoway.SetActive(true);
		Nightmodeoneway.SetActive(true);
		Nightmodetwoway.SetActive(true);
	}

	public void DaynightpopDown()
	{
		Setanim.SetTrigger("Setout"); 
		Closepopup();
	}

	public void Daymodeselected()
	{
		Menupage.Nightmode = false;
	}

	public void Nightmodeselected()
	{
		Menupage.Nightmode = true;
	}  

	public void Onewayclicked(bool status)
	{
		Menupage.Nightmode = status;
		Menupage.Checkistwoway = false;
		Showupgradenow(); 
	}

	public void Twowayclicked(bool status)
	{
		Menupage.Nightmode = status; 
		Menupage.Checkistwoway = true;
		Showupgradenow();
	}

	public void Showmodespage()
	{
		DaynightpopDown(); 
		Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f); 
	}

	public void Showupgradenow()
	{
		// Lets Menupage reopen this popup when the menu scene starts again.
		Menupage.IsFromDayNightmodepage = true; 
		DaynightpopDown(); 
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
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
