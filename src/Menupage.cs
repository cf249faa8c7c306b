/*
 * Main menu controller and holder of the static mode flags that the other pages set. Awake
 * registers the singleton and loads saved upgrade data. Start sends the first launch straight to
 * mode selection, and on later loads reopens whichever page the flags name. Page switches follow
 * one pattern: schedule the next page's up method with Invoke after 0.5 seconds, trigger this
 * page's Setout animation, show the shared fade object, and disable this object one second later.
 */
using UnityEngine;
using UnityEngine.UI;
public class Menupage : MonoBehaviour {

	public Animator Setanim;
	public static Menupage Obj = null;
	public GameObject Fadeobj;
	public static bool Isstarted;
	public GameObject AudiosourceMenu;
	public static bool Checkistwoway;
	public static bool Missionmode; 
	public static bool Nightmode;
	public static bool IsMultiplayer;
	public static bool IsFromChallengespage;
	public static bool IsFromDayNightmodepage;
	public Image Bgimage;
	public Sprite Fullimg;
	public Sprite Blurimg;
	public GameObject Loadingset;

	void Awake()
	{
		Obj = this;     
		Upgradepage.Initializedata();  
	}	

	void Start()
	{ 
		// Isstarted is static, so it keeps its value when this scene loads again and only the
		// first Start takes this branch.
		if (!Isstarted) {
			UIcontrol.IsTilt = true;
			Isstarted = true; 
			this.Invoke("ShowModesNow",0.0f);
		} 
		else {
			Bgimage.sprite = Blurimg;
			// If more than one flag is set, each matching page is scheduled.
			if(IsFromChallengespage)
			{
				this.ShowChallengespage();
			}
			if(IsFromDayNightmodepage)
			{
				this.ShowDayNightmodepage();
			}
			if(IsMultiplayer)
			{
				ShowUpgradenow(); 		
			}
		}

		if(AudiosourceMenu.GetComponent<AudioSource>())
		{
			AudiosourceMenu.GetComponent<AudioSource>().Play(); 
		}

		Loadingset.SetActive(false); 
		if (AdManager.instance) {
			AdManager.instance.RunActions(AdManager.PageType.Menu, 1);  
		} 
	}

	public void Menupageup()
	{
		this.gameObject.SetActive(true); 
		Setanim.SetTrigger("Setin"); 
	}

	public void MenupageDown()
	{ 
		Setanim.SetTrigger("Setout");
		Closepopup();
	}


	public void ShowModesNow()
	{
		Bgimage.sprite = Blurimg;
		Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f); 
		this.MenupageDown();  
	}

	public void ShowChallengespage()
	{
		Missionselectionpage.Obj.Invoke("Missionselectionup",0.5f); 
		this.MenupageDown();  
	}

	public void ShowDayNightmodepage()
	{
		Daynightmodeselection.Obj.Invoke("Daynightpopup",0.5f); 
		this.MenupageDown();  
	}

	public void ShowUpgradenow()
	{
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
		this.MenupageDown(); 
	}

	public void ShowSettingsnow()
	{ 
		Settingspage.Obj.Invoke("Settingsup",0.5f);
		Modeselectionpage.Obj.Invoke("ModeselectionDown",0.5f); 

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

	/// <summary>
	/// This uses the static Obj, so a Menupage must have run Awake first.
	/// </summary>
	public static void Showfadeobj()
	{
		Obj.Fadeobj.SetActive(true); 
	}

	public void Showachievements()
	{
		AdManager.instance.ShowAchievements();
	} 

	public void Showleaderboard()
	{
		AdManager.instance.ShowLeaderBoards();
	}
}
