/*
 * Runs a settings popup as a static singleton. It toggles global mute through the static IsMute
 * flag and AudioListener.volume, and it animates itself in and out. Closing plays "Setout", asks
 * Menupage to show its fade object, and deactivates the popup one second later.
 */
using UnityEngine;

public class Settingspage : MonoBehaviour
{
  public static Settingspage Obj = null;
  public Animator Setanim;
  public static bool IsMute;
  public GameObject Soundon,Soundoff;

  void Awake()
  {
    Obj = this;
    gameObject.SetActive(false);
  }

  void Start()
  {
    
  }

  public void Soundonfunc()
  {
    IsMute = false;
    CheckSoundStatus();
    AudioListener.volume = 1;
  }
  public void Soundofffunc()
  {
    IsMute = true;
    AudioListener.volume = 0;
    CheckSoundStatus();
  }

  /// <summary>
  /// Both icons are cleared first, so exactly one stays active: Soundon while muted and Soundoff
  /// otherwise.
  /// </summary>
  private void CheckSoundStatus()
  {
    Soundoff.SetActive(false);
    Soundon.SetActive(false);
    if(IsMute)
    {
      Soundon.SetActive(true);
    }
    else
    {
      Soundoff.SetActive(true);
    }
  }

  public void Settingsup()
  {
    gameObject.SetActive(true);
    Setanim.SetTrigger("Setin");
    CheckSoundStatus();
    
  }

  public void SettingsDown()
  {
    Setanim.SetTrigger("Setout");
    Closepopup();
  }

  public void ShowMenunow()
  {
    SettingsDown();
    // Invoke by method name runs Modeselectionup half a second after this popup starts closing.
    Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
  }
  
  public void Closepopup()
  {
    Menupage.Showfadeobj();
    // The one-second delay lets the "Setout" animation play, because disabling the GameObject
    // immediately would stop its Animator.
    Invoke("Disablenow",1);
  }
  private void Disablenow()
  {
    gameObject.SetActive(false);
  }
}
