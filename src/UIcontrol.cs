/*
 * Drives the in-game HUD and match flow. On start it runs a 3-2-1 countdown, applies night
 * rendering if chosen, starts looping music, picks tilt or arrow controls, and sets up either a
 * timed mission from Allmissions[Missionnumber] or a multiplayer race to a spawned checkpoint. A
 * once-per-second timer counts the mission down, and on expiry the resume page gives five seconds
 * to continue through a rewarded video. Otherwise the results page shows coins and distance and
 * banks the coins through Upgradepage.Addcash. Nextbuttonclicked then resets Gamecontrol statics
 * and loads the Menu scene. On-screen buttons write steering and throttle flags straight into
 * Gamecontrol statics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIcontrol : MonoBehaviour
{
  /// <summary>
  /// Set in Awake so other scripts can reach this instance.
  /// </summary>
  public static UIcontrol Obj;
  public Image Boosterfillimg;
  public Text[] Scoretexts;
  public Text Introtext;
  public Text Travelleddistance,Bikespeedtext;
  public Text Collectedcoins,Ingamecollectedcoins,Ingamedistancetravelled;
  public Text Missiontimershowtext,Overtakecounttext;
  public Text Nextbuttontext;

  public GameObject Pauseset, Resumpageset, Levelcompleteset, Loadingset,Ingamecontrols;
  public GameObject Missionobj, Checkpointobj, Missiontimerobj;
  public GameObject Glasseffectimage;
  public GameObject Camerahelpobj;
  public GameObject Tiltcontrolbutton, Arrowcontrolbutton,Multiplayerset;
 
  private int countdownvalue = 3;
 public GameObject Playericon,AIplayericon;
 
  public Image Resumeimage;
  public GameObject Tiltcontrols, Arrowkeycontrols;
  /// <summary>
  /// Static so the chosen control scheme carries over between scene loads, and tilt is the default.
  /// </summary>
  public static bool IsTilt = true;

  /// <summary>
  /// One configured challenge. Apart from Missiontime and Missionrewardvalue, StartMission reads
  /// only the target field that matches Currentmissintype.
  /// </summary>
  [System.Serializable]
  public class Missiondata
  {
    public float Missiontime;
    public int Cointargetvalue, Distancevalue,Overtakevalue,Checkpointdistance,Boostervalue,Missionrewardvalue;
    public enum Missiontype
    {
      Coins = 0,Distance = 1,Overtake = 2,Checkpoint = 3,Booster = 4
    }
    public Missiontype Currentmissintype;
  }
  public Missiondata[] Allmissions;

  public float Missiontimervalue;
  public int Coinstarget;
  public int Collectedcoincount;
  public float Distancetarget;
  public int Overtakevehicletarget;
  public int Overtakenvehiclecount,OvertakeHeavyvehilcecount;

  public int Boostercollecttarget;
  public int Boosercollectcount;
  /// <summary>
  /// Static index into Allmissions that is read by StartMission and ShowmissionFinished, so it must
  /// be within the array bounds.
  /// </summary>
  public static int Missionnumber;
  public int Missiontype = -1;// 0- coin, 1-distance, 2- overtaketarget, 3- checkpoint, 4- booster
  public Text Missiontimertext, MissionText,Experttext;
  float initialtimervalue;
  public bool Missioncompletednow;
  public GameObject Experttextobj;
  public string[] Exclamatorytexts = new string[]{"EXCELLENT!", "AWESOME!", "AWESTRUCK!", "SUPERB!", "GIGATIC!"};

  /// <summary>
  /// Starts true, so a mission only counts as won once ShowmissionFinished clears it.
  /// </summary>
  public bool Challengefailed = true;
  /// <summary>
  /// Seconds left on the resume page countdown, restored to 5 each time that page opens or expires.
  /// </summary>
  private float resettimervalue = 5;
  public Gamecontrol _playerref;
  public AIcontrol _AIplayerref;

  public Color Nightcolor;
  public Color Nightfogcolor, Directionlightcolor;
  public Material Nightskybox;
  public Light Directionlightref;

  public AudioSource Playbgaudiosource;
  public AudioClip[] Allclips;
  public bool Timerstopped = false;
  /// <summary>
  /// Static count of scene starts in this session, passed to AdManager.
  /// </summary>
  public static int Nooftimesintogame = 0;

  public int Playerpostion;
  public int Multiplayerrewardvalue;
  public Text Multiplayertext;
  float Min, Sec;
  Vector3 playerpos, AIplayerpos;
  public int Multiplayertargetdistance;


  void Awake()
  {
    Obj = this;
  }
  void Start()
  {
   
    StartCoroutine(Countdown());
    // The Inspector references are replaced only when the singletons exist.
    if(Gamecontrol.Obj)
    _playerref = Gamecontrol.Obj;

    if(AIcontrol.Obj)
    _AIplayerref = AIcontrol.Obj;

    if(Menupage.Nightmode)
    {
      RenderSettings.ambientLight = Nightcolor;
      RenderSettings.skybox= Nightskybox;
      RenderSettings.fogColor = Nightfogcolor;
      Directionlightref.color = Directionlightcolor;
    }

    if(Menupage.Missionmode)
    {
      // The mission is set up one second after the scene starts.
      Invoke("StartMission",1);
    }

    Playbgaudiosource.clip = Allclips[0];
    Playbgaudiosource.loop = true;
    Playbgaudiosource.Play();
    Playbgaudiosource.volume = 0.25f;
    Loadingset.SetActive(false);
    Multiplayerset.SetActive(false);
    if(IsTilt)
    {
      Tiltcontrols.SetActive(true);
      Arrowcontrolbutton.SetActive(true);
    }
    else
    {
      Arrowkeycontrols.SetActive(true);
      Tiltcontrolbutton.SetActive(true);
    }

    // The camera help shows only while no "Camhelp" key exists, and never in multiplayer.
    if(!PlayerPrefs.HasKey("Camhelp") && !Menupage.IsMultiplayer)
    Camerahelpobj.SetActive(true);
    

    Nooftimesintogame++;
    if(Menupage.IsMultiplayer)
    {
      Multiplayerset.SetActive(true);  
      // Random.Range with ints excludes the maximum, so the target is 800 to 2399 and the reward
      // is 200, 300, 400 or 500.
      Multiplayertargetdistance = Random.Range(800,2400);
      Multiplayerrewardvalue = Random.Range(2,6)*100;
      Checkpointobj = Instantiate(Resources.Load("MultiplayerCheckpoint")as GameObject);
      Checkpointobj.SetActive(true);
      Vector3 temppos = Checkpointobj.transform.position;
      // The checkpoint goes 4 world units ahead per distance unit, so a target of 1000 places it
      // 4000 units ahead of the player.
      temppos.z = _playerref.transform.position.z + Multiplayertargetdistance * 4;
      Checkpointobj.transform.position = temppos;
      Debug.Log("Multiplayeridistance :: "+Multiplayertargetdistance);
      
      Missionobj.SetActive(true);
      MissionText.text = "REACH CHECK POINT!";
    }

    if(AdManager.instance)
    AdManager.instance.RunActions(AdManager.PageType.InGame,Nooftimesintogame,0);
  }

  public void StartMission()
  {
    // Only the block matching the mission's type runs. A value outside the enum sets no target,
    // and Missiontype stays -1.
    Missiontimervalue = Allmissions[Missionnumber].Missiontime;
    if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Coins)
    {
      Coinstarget = Allmissions[Missionnumber].Cointargetvalue;
      MissionText.text = "COLLECT "+ Coinstarget + " COINS";
      Missiontype = 0;

    }
      if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Distance)
      {
        Distancetarget = Allmissions[Missionnumber].Distancevalue;
        MissionText.text = "TRAVEL "+ Distancetarget + " DISTANCE";
        Missiontype = 1;
      }
      if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Overtake)
      {
        Overtakevehicletarget = Allmissions[Missionnumber].Overtakevalue;
        MissionText.text ="OVERTAKE " + Overtakevehicletarget + " HEAVY VEHICLES";
        Missiontype = 2;
      }
      if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Checkpoint)
      {
        MissionText.text = "REACH CHECK POINT ";
        Checkpointobj = Instantiate(Resources.Load("Checkpoint")as GameObject);
        Checkpointobj.SetActive(true);
        Vector3 temppos = Checkpointobj.transform.position;
        // The same factor of 4 applies here, so a Checkpointdistance of 500 places the checkpoint
        // 2000 units past the player.
        temppos.z = Allmissions[Missionnumber].Checkpointdistance*4+ _playerref.transform.position.z;
        Checkpointobj.transform.position = temppos;
        Missiontype = 3;
      }
      if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Booster)
      {
        Boostercollecttarget = Allmissions[Missionnumber].Boostervalue;
        MissionText.text = "COLLECT "+ Boostercollecttarget + " BOOSTERS ";
        Missiontype = 4;
      }

      initialtimervalue = Missiontimervalue;
      Missionobj.SetActive(true);
      Missiontimerobj.SetActive(true);
      // The first tick comes 6 s after StartMission, which is 7 s after scene start and about 3 s
      // after "Go", and ticks repeat every second.
      InvokeRepeating("Showmissiontimer",6,1);
  }

  void Showmissiontimer()
  {
    
    // The value is decremented before display, so a 90 s mission first shows 1:29 (89 gives Min 1
    // and Sec 29). At 0 the text is not updated; the run stops instead, and Timerstopped lets a
    // rewarded video restart the timer.
    Missiontimervalue--;
    if(Missiontimervalue > 0)
    {
    Min = Mathf.FloorToInt(Missiontimervalue/60);
    Sec = Mathf.FloorToInt(Missiontimervalue - Min*60);
    Missiontimershowtext.text = string.Format("{0:0}:{1:00}",Min,Sec);
    }
    if(Missiontimervalue <= 0f)
    {
      CancelInvoke("Showmissiontimer");
      _playerref.Stopgamenow();
      Showresumepage();
      Timerstopped = true;
    }
  }

  /// <summary>
  /// Activates the tilt controls together with the button that switches to arrows, and records tilt
  /// as the chosen scheme.
  /// </summary>
  public void Showarrowcontrol()
  {
    Arrowcontrolbutton.SetActive(true);
    Tiltcontrolbutton.SetActive(false);
    Tiltcontrols.SetActive(true);
    Arrowkeycontrols.SetActive(false);
    IsTilt = true;

  }

  /// <summary>
  /// Mirror of Showarrowcontrol: activates the arrow controls and the tilt button, and stores
  /// IsTilt false.
  /// </summary>
  public void ShowTitlcontrol()
  {
    Arrowcontrolbutton.SetActive(false);
    Tiltcontrolbutton.SetActive(true);
    Tiltcontrols.SetActive(false);
    Arrowkeycontrols.SetActive(true);
    IsTilt = false;
  }
  
  public void ShowmissionFinished()
  {
    if(!Missioncompletednow)
    {
      Missioncompletednow = true;
    }
    CancelInvoke("Showmissiontimer");
    MissionText.text = "MISSION COMPLETED!";
    Missionobj.SetActive(true);
    Missiontimerobj.SetActive(false);
    _playerref.Invoke("Stopgamenow",0.5f);
    Invoke("Showresultspage",0.5f);
    Challengefailed = false;
    // The unlock count advances only when this is the newest unlocked mission. With 3 unlocked,
    // finishing index 2 (2+1 >= 3) unlocks a fourth and pays the reward, while replaying index 0
    // pays nothing.
    if(Missionnumber+1>=PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
    {
      PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked)+1);
      Gamecontrol.Collectedcoins+=Allmissions[Missionnumber].Missionrewardvalue;
    }
  }
  /// <summary>
  /// Missioncompletednow makes only the first call count. The text defaults to "YOU LOSE!" and
  /// switches to a win, with the random reward, only if Challengefailed is false at that moment.
  /// </summary>
  public void ShowmultiplayerLevelfinished()
  {
    if(Missioncompletednow) return;
    Missioncompletednow = true;
    MissionText.text = "CHALLENGE COMPLETED!";
    Missionobj.SetActive(true);
    Missiontimerobj.SetActive(false);
    _playerref.Invoke("Stopgamenow",0.5f);
    Invoke("Showresultspage",0.5f);
    Multiplayertext.gameObject.SetActive(true);
    Multiplayertext.text = "YOU LOSE!";

    if(!Challengefailed)
    {
      Gamecontrol.Collectedcoins+=Multiplayerrewardvalue;
      Multiplayertext.text = "YOU WON!";
    }
  }
 
  /// <summary>
  /// Takes four seconds in total and shows "Go" after the fourth second. It is run again after a
  /// rewarded-video continue.
  /// </summary>
  IEnumerator Countdown()
  {
    yield return new WaitForSeconds(1);
    Introtext.text ="3";
    yield return new WaitForSeconds(1);
    Introtext.text ="2";
    yield return new WaitForSeconds(1);
    Introtext.text ="1";
    yield return new WaitForSeconds(1);
    Introtext.text ="Go";
  }

  /// <summary>
  /// Icon x is distance times 400/target, so 500 travelled toward a 1000 target gives x = 200. Only
  /// the AI icon is clamped to the range -200 to 400.
  /// </summary>
  void LateUpdate()
  {
    if(Menupage.IsMultiplayer)
    {
      playerpos = Playericon.transform.localPosition;
      playerpos.x = Gamecontrol.Travelleddistance*(400f/Multiplayertargetdistance);
      Playericon.transform.localPosition = playerpos;
      
      AIplayerpos = AIplayericon.transform.localPosition;
      AIplayerpos.x = AIcontrol.Travelleddistance*(400f/Multiplayertargetdistance);
      AIplayerpos.x =Mathf.Clamp(AIplayerpos.x,-200,400);
      AIplayericon.transform.localPosition = AIplayerpos;
    }
  }

  /// <summary>
  /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the fill drains from 1 to 0 over
  /// five seconds. When it expires, the run is marked failed and the results page opens.
  /// </summary>
  void FixedUpdate()
  {
    if(Gamecontrol.Gamestopnow && Resumpageset.activeSelf)
    {
      resettimervalue-=Time.deltaTime;
      Resumeimage.fillAmount = resettimervalue / 5;
      if(resettimervalue<=0)
      {
        Resumpageset.SetActive(false);
        Challengefailed = true;
        Showresultspage();
        resettimervalue =5;
      }
    }
  }

  public void Showcollectedcoins()
  {
    Ingamecollectedcoins.text =Gamecontrol.Collectedcoins.ToString();
  }

  public void Showpauseset()
  {
    Pauseset.SetActive(true);
    // A timeScale of 0 also pauses Invoke timers and WaitForSeconds until Hidepauseset restores it
    // to 1.
    Time.timeScale = 0;
  }
  public void Showmoregamesfunc()
  {
    AdManager.instance.ShowMoreGames();
  }

  public void Hidepauseset()
  {
    Pauseset.SetActive(false);
    Time.timeScale = 1;
  }

  public void Homeclicked()
  {
    _playerref.Stopgamenow();
    // Hidepauseset unfreezes time before the results page opens from the pause menu.
    Hidepauseset();
    Resumpageset.SetActive(false);
    Showresultspage();
  }

  /// <summary>
  /// Acts only when an AdManager exists and the reward was granted. The game resumes after 5 s,
  /// matching the 4 s countdown that the blanked Introtext now shows. An expired mission timer
  /// restarts at 60 s, with its first tick after 6 s.
  /// </summary>
  public void watchvideobuttonclicked()
  {
    if(AdManager.instance)
    AdManager.instance.ShowRewardVideoWithCallback((bool result) => 
    {
      if (result)
      {
        Resumpageset.SetActive(false);
        Gamecontrol.Obj.Invoke("Resumegamenow",5);
        StartCoroutine(Countdown());
        Introtext.text=" ";
        Introtext.gameObject.SetActive(true);
        if(Timerstopped)
        {
          Timerstopped = false;
          Missiontimervalue = 60;
          InvokeRepeating("Showmissiontimer",6,1);
        }
      }
    });
  }

  public void WatchVideo200Coins()
  {
    AdManager.instance.ShowRewardVideoWithCallback((bool result) => 
    {
      if (result)
      {
        // Credits 200 through Upgradepage.Addcash only when the video reports a reward.
        Upgradepage.Addcash(200);
      }
    });
  }

  public void Showresumepage()
  {
    Glasseffectimage.SetActive(false);
    
    Ingamecontrols.SetActive(true);
    Resumpageset.SetActive(true);
    // Each opening gets the full five-second window, because FixedUpdate counts this value down.
    resettimervalue =5;
    if(AdManager.instance)
    AdManager.instance.RunActions(AdManager.PageType.PreLF,1,0);
    
  }

  public void Showresultspage()
  {
    
    if(Menupage.Missionmode)
    {
      // In mission mode the verdict text follows Challengefailed, and the multiplayer flow sets
      // its own verdict before this runs.
      if(Challengefailed)
      {
        Nextbuttontext.text = "RETRY";
        Multiplayertext.gameObject.SetActive(true);
        Multiplayertext.text = "YOU LOSE!";
      }
      else
      {
        Nextbuttontext.text = "NEXT";
        Multiplayertext.gameObject.SetActive(true);
        Multiplayertext.text = "YOU WON!";
      }
    }
    else
    {
    Nextbuttontext.text = "NEXT";
    }
    Ingamecontrols.SetActive(false);
    Levelcompleteset.SetActive(true);
    Collectedcoins.text =Gamecontrol.Collectedcoins.ToString();
    Travelleddistance.text = Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString();
    // Overtake missions (type 2) show the heavy-vehicle count, and every other mode shows all
    // overtakes.
    if(Missiontype ==2)
    Overtakecounttext.text = OvertakeHeavyvehilcecount.ToString();
    else
    Overtakecounttext.text = Overtakenvehiclecount.ToString();
    // The coins from the run are banked here, before Nextbuttonclicked zeroes
    // Gamecontrol.Collectedcoins.
    Upgradepage.Addcash(Gamecontrol.Collectedcoins);
    Playbgaudiosource.clip = Allclips[1];
    Playbgaudiosource.loop = false;
    Playbgaudiosource.Play();
    Playbgaudiosource.volume = 0.5f;
    _playerref.Bikesound.Stop();
    if(AdManager.instance)
    AdManager.instance.RunActions(AdManager.PageType.LC,Nooftimesintogame,Mathf.CeilToInt(Gamecontrol.Travelleddistance));
  }
  public void Nextbuttonclicked()
  {
    // These Gamecontrol fields are statics that survive the scene load, so they are cleared before
    // returning to the menu.
    Gamecontrol.Gamestopnow = false;
    Gamecontrol.Collectedcoins = 0;
    Gamecontrol.Travelleddistance = 0;
    // Restores timeScale in case the pause menu had frozen time.
    Hidepauseset();
    Resumpageset.SetActive(false);
    Levelcompleteset.SetActive(false);
    Loadingset.SetActive(true);
    SceneManager.LoadScene("Menu");
  }

  /// <summary>
  /// Each button handler sets one Gamecontrol flag, and Idlenow clears all of them but leaves
  /// Steerinput alone.
  /// </summary>
  public void BoosterClicked()
  {
    Gamecontrol.Boosterclicked =true;
    Gamecontrol.Steerinput = 0;
  }
  public void Leftmove()
  {
    Gamecontrol.Leftlean = true;
    Gamecontrol.Steerinput = 0;
  }
  public void Rightmove()
  {
    Gamecontrol.Rightlean = true;
  }
  public void Accelnow()
  {
    Gamecontrol.Accel = true;
  }
  public void Deaccel()
  {
    Gamecontrol.Deaccel = true;
  }
  public void Idlenow()
  {
    Gamecontrol.Leftlean = false;
    Gamecontrol.Rightlean = false;
    Gamecontrol.Accel = false;
    Gamecontrol.Deaccel = false;
    Gamecontrol.Boosterclicked = false;
  }

  /// <summary>
  /// Uses the first inactive text in the pool. If all are active, no score text appears, but scores
  /// above 6 still show a random exclamation, and since the int Random.Range excludes its maximum,
  /// any entry can be picked.
  /// </summary>
  public void ShowScoretext(int score)
  {
    for(int i = 0;i < Scoretexts.Length;i++)
    {
      if(!Scoretexts[i].gameObject.activeSelf)
      {
        Scoretexts[i].gameObject.SetActive(true);
        Scoretexts[i].text ="+"+score;
        break;
      }
    }
    if(score>6)
    {
      Experttext.text = Exclamatorytexts[Random.Range(0,Exclamatorytexts.Length)];
      Experttextobj.SetActive(true);
    }
  }
}
