using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The bike page: saved progress keys, cash, choosing, buying and riding a bike.
/// </summary>
public class Upgradepage : MonoBehaviour
{
  public const string Totalchallengesunlocked = "Totalchallengesunlocked";
  public const string Bikesunlocked = "Bikesunlocked";
  public const string Username = "Username";
  public const string Selecteduserpicindex = "Selecteduserpicindex";
  public const string Totalcash = "Totalcash";
  public static Upgradepage Obj;
  /// <summary>
  /// Zero-based; Createplayer loads "Sportbike" + (index + 1).
  /// </summary>
  public static int Bikeindexvalue;
  public Animator Setanim;
  public GameObject[] Allbikes;
  public int[] Bikeprices = new int[]{0, 500, 1000, 1500, 2000, 3000, 4000, 5000, 6000};
  public Text Cashtext, Pricetext;
  public GameObject Buybutton, Playbutton;

  void Awake()
  {
    Obj = this;
    gameObject.SetActive(false);
  }

  /// <summary>
  /// First start: one challenge unlocked, the first of the nine bikes owned, no cash.
  /// </summary>
  public static void Initializedata()
  {
    if(!PlayerPrefs.HasKey(Totalchallengesunlocked))
      PlayerPrefs.SetInt(Totalchallengesunlocked, 1);
    if(!PlayerPrefs.HasKey(Bikesunlocked))
      PlayerPrefs.SetString(Bikesunlocked, "100000000");
    if(!PlayerPrefs.HasKey(Totalcash))
      PlayerPrefs.SetInt(Totalcash, 0);
  }

  public static void Addcash(int value)
  {
    PlayerPrefs.SetInt(Totalcash, PlayerPrefs.GetInt(Totalcash) + value);
  }

  public void Upgradeup()
  {
    gameObject.SetActive(true);
    Setanim.SetTrigger("Setin");
    Showbike();
  }

  bool Isunlocked()
  {
    return PlayerPrefs.GetString(Bikesunlocked)[Bikeindexvalue] == '1';
  }

  /// <summary>
  /// Only the chosen bike's model is on; a locked bike shows its price and the buy button.
  /// </summary>
  void Showbike()
  {
    Cashtext.text = PlayerPrefs.GetInt(Totalcash).ToString();
    for(int i = 0; i < Allbikes.Length; i++)
    {
      Allbikes[i].SetActive(i == Bikeindexvalue);
    }
    Pricetext.text = Isunlocked() ? "" : Bikeprices[Bikeindexvalue].ToString();
    Buybutton.SetActive(!Isunlocked());
    Playbutton.SetActive(Isunlocked());
  }

  public void Nextbike()
  {
    Bikeindexvalue = (Bikeindexvalue + 1) % Allbikes.Length;
    Showbike();
  }

  public void Previousbike()
  {
    Bikeindexvalue = (Bikeindexvalue + Allbikes.Length - 1) % Allbikes.Length;
    Showbike();
  }

  /// <summary>
  /// With too little cash the store opens instead.
  /// </summary>
  public void Buybike()
  {
    if(PlayerPrefs.GetInt(Totalcash) >= Bikeprices[Bikeindexvalue])
    {
      Addcash(-Bikeprices[Bikeindexvalue]);
      char[] Alldatastring = PlayerPrefs.GetString(Bikesunlocked).ToCharArray();
      Alldatastring[Bikeindexvalue] = '1';
      PlayerPrefs.SetString(Bikesunlocked, new string(Alldatastring));
      Showbike();
    }
    else
    {
      UpgradeDown();
      Storepage.Obj.Invoke("Storeup",0.5f);
    }
  }

  public void Playclicked()
  {
    if(!Isunlocked())
      return;
    Menupage.Obj.Loadingset.SetActive(true);
    SceneManager.LoadScene("Gameplay");
  }

  public void ShowMenunow()
  {
    UpgradeDown();
    Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
  }

  public void UpgradeDown()
  {
    Setanim.SetTrigger("Setout");
    Closepopup();
  }

  public void Closepopup()
  {
    Menupage.Showfadeobj();
    Invoke("Disablenow",1);
  }
  private void Disablenow()
  {
    gameObject.SetActive(false);
  }
}
