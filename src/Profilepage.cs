/*
 * Collects a player name and a chosen picture index and stores both in PlayerPrefs under keys
 * defined on Upgradepage. The panel starts hidden, and it hides itself again whenever a name is
 * already saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profilepage : MonoBehaviour
{
  public InputField _Inputfieldref;
  public Text Validationtext;

  void Awake()
  {
    gameObject.SetActive(false);
    Validationtext.gameObject.SetActive(false);
  }

  void OnEnable()
  {
    if(PlayerPrefs.HasKey(Upgradepage.Username))
      gameObject.SetActive(false);
  }


  public void Selecteduserpic(int indexvalue)
  {
    PlayerPrefs.SetInt(Upgradepage.Selecteduserpicindex, indexvalue);
  }
  
  public void Continuebuttonclicked()
  {
    // The name needs at least four characters, so "Sam" shows the validation text and "Sami" is
    // saved and closes the panel.
    if(_Inputfieldref.text.Length > 3)
    {
      PlayerPrefs.SetString(Upgradepage.Username,_Inputfieldref.text);
      gameObject.SetActive(false);
    }
    else
    {
       Validationtext.gameObject.SetActive(true);
       Debug.Log("Name should contain more than 3 letters");
    }
  }
}
