/*
 * Runs a store popup as a static singleton, using the same animate-in, animate-out and
 * delayed-disable pattern as the settings popup. Showupgradenow closes the store and opens
 * Upgradepage half a second later through Invoke by name.
 */
using UnityEngine;

public class Storepage : MonoBehaviour
{
  public static Storepage Obj;
  public Animator Setanim;
  public static bool IsMute;
  void Awake()
  {
    Obj = this;
    gameObject.SetActive(false);
  }

  void Start()
  {
    
  }
  public void Storeup()
  {
    gameObject.SetActive(true);
    Setanim.SetTrigger("Setin");
    
  }

  public void StoreDown()
  {
    Setanim.SetTrigger("Setout");
    Closepopup();
  }

  public void Showupgradenow()
  {
    StoreDown();
    Upgradepage.Obj.Invoke("Upgradeup",0.5f);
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
