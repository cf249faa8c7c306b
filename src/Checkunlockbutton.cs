/*
 * Hides an unlock-all button each time it is enabled once nothing is left to buy. The bikes button
 * hides when the saved bike string has nine or more '1' characters, and the challenges button when
 * 15 or more challenges are unlocked.
 */
using UnityEngine;
using UnityEngine.UI;


public class Checkunlockbutton : MonoBehaviour
{
	public enum Buttonstats
	{
		unlockallbikes ,
		unlockallchallenges
	}
	public Buttonstats _Currentbuttonstatus; 
	void OnEnable () 
	{
		Checkbuttonstatus();
	}


	public void Checkbuttonstatus()
	{
		if(_Currentbuttonstatus == Buttonstats.unlockallbikes)
		{
			int Ownedbikes = 0;
			char[] Alldatastring = PlayerPrefs.GetString(Upgradepage.Bikesunlocked).ToCharArray(); 
			for (int i = 0; i < Alldatastring.Length; i++) {
				if (Alldatastring [i] == '1') {
					Ownedbikes++;
				}
			}

			if(Ownedbikes >= 9)
			{
				this.gameObject.SetActive(false); 
			}
		}
		if(_Currentbuttonstatus == Buttonstats.unlockallchallenges &&  PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked) >= 15)
		{
			this.gameObject.SetActive(false); 
		}

	}
}
