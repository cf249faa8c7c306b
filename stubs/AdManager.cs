// Stand-in for the ad, billing and sign-in service, which can't be had here. It only logs what it
// is asked: every reward video is watched to its end, and nothing is ever bought.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, InGame, PreLF, LC, LvlSelection }
	public enum iailap { levelduration }
	public static AdManager instance;
	public string Lastrequest;

	void Awake()
	{
		// The Menu scene holds one; the first is kept across scene loads and later copies go.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Asked(string request)
	{
		Lastrequest = request;
		Debug.Log("AdManager: " + request);
	}

	public void RunActions(PageType page, int value, int extra = 0) => Asked("RunActions " + page + " " + value + " " + extra);
	public void ShowMoreGames() => Asked("ShowMoreGames");
	public void ShowAchievements() => Asked("ShowAchievements");
	public void ShowLeaderBoards() => Asked("ShowLeaderBoards");

	public void ShowRewardVideoWithCallback(Action<bool> callback)
	{
		Asked("ShowRewardVideo");
		callback(true);
	}

	// Unpaid: the purchase is never made, so nothing is unlocked.
	public void BuyItem(iailap item, bool consumable) => Asked("BuyItem " + item + " unpaid");
}
