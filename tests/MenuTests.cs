/*
 * Checks the menu scene's page flow, bike shop, store, settings, profile and unlock-all buttons,
 * and which page a finished race returns to. Each test starts after the Play constructor has
 * loaded the Menu scene and run 1.6 s, so the mode selection page has already slid in. Progress is
 * read from the PlayerPrefs keys named on Upgradepage and from static flags on Menupage and
 * UIcontrol. Calls to outside services are observed only through AdManager.instance.Lastrequest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void First_start_slides_in_mode_selection_with_one_challenge_and_the_first_bike()
	{
		Assert.True(Get<Modeselectionpage>().gameObject.activeSelf);
		Assert.Equal("Setin", Get<Modeselectionpage>().Setanim.lastTrigger);
		Assert.False(Get<Menupage>().gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		// One character per bike, nine bikes, with '1' for owned; on a first start only bike 0 is
		// owned.
		Assert.Equal("100000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
		Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void Endless_ride_sets_night_and_road_then_opens_the_bike_page()
	{
		// Each page change waits for its slide transition before the next page is used.
		Get<Modeselectionpage>().ShowDayNightmodeselection();
		Host.Run(0.6f);
		Daynightmodeselection page = Get<Daynightmodeselection>();
		Assert.True(page.gameObject.activeSelf);
		page.Nightmodeselected();
		Assert.True(Menupage.Nightmode);
		page.Daymodeselected();
		Assert.False(Menupage.Nightmode);
		// The argument selects night: true sets Nightmode again even after Daymodeselected cleared
		// it.
		page.Twowayclicked(true);
		Assert.True(Menupage.Nightmode && Menupage.Checkistwoway && Menupage.IsFromDayNightmodepage);
		Host.Run(1.1f);
		Assert.False(page.gameObject.activeSelf);
		Assert.True(Get<Upgradepage>().gameObject.activeSelf);
	}

	[Fact]
	public void Challenges_open_only_when_unlocked()
	{
		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		Missionselectionpage page = Get<Missionselectionpage>();
		// Totallocks is indexed by challenge; with one challenge unlocked, only index 0 is open.
		Assert.False(page.Totallocks[0].activeSelf);
		Assert.True(page.Totallocks[1].activeSelf);
		page.Challengeclicked(1);
		// A locked challenge sends a purchase request instead of starting, and neither the mode
		// nor the unlock count changes.
		Assert.Equal("BuyItem levelduration unpaid", AdManager.instance.Lastrequest);
		Assert.False(Menupage.Missionmode);
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		page.Challengeclicked(0);
		Assert.True(Menupage.Missionmode && Menupage.IsFromChallengespage);
		Assert.Equal(0, UIcontrol.Missionnumber);
		// Challenge 0 is one-way; the unlock test below shows that challenges above 4 are two-way.
		Assert.False(Menupage.Checkistwoway);
		Host.Run(1.1f);
		Assert.False(page.gameObject.activeSelf);
		Assert.True(Get<Upgradepage>().gameObject.activeSelf);
	}

	[Fact]
	public void Multiplayer_opens_the_bike_page_in_multiplayer()
	{
		Get<Modeselectionpage>().Multiplayerbuttonclick();
		Assert.True(Menupage.IsMultiplayer);
		Host.Run(1.1f);
		Assert.True(Get<Upgradepage>().gameObject.activeSelf);
		Assert.False(Get<Modeselectionpage>().gameObject.activeSelf);
	}

	[Fact]
	public void Bike_page_chooses_buys_and_rides_only_an_owned_bike()
	{
		Upgradepage page = Get<Upgradepage>();
		page.Upgradeup();
		Assert.Equal("0", page.Cashtext.text);
		Assert.True(page.Playbutton.activeSelf);
		page.Previousbike();
		// Previous from bike 0 wraps to bike 8, so the next two presses go 8, 0, 1.
		Assert.Equal(8, Upgradepage.Bikeindexvalue);
		page.Nextbike();
		page.Nextbike();
		Assert.Equal(1, Upgradepage.Bikeindexvalue);
		Assert.True(page.Allbikes[1].activeSelf && !page.Allbikes[0].activeSelf);
		Assert.Equal("500", page.Pricetext.text);
		// Bike 1 costs 500 and is not owned, so Buy replaces Play.
		Assert.True(page.Buybutton.activeSelf && !page.Playbutton.activeSelf);
		page.Playclicked();
		Host.Frame();
		// Play on an unowned bike does nothing: after a frame the page still exists.
		Assert.True(page);

		// 600 minus bike 1's price of 500 leaves the 100 checked below.
		Upgradepage.Addcash(600);
		page.Buybike();
		Assert.Equal(100, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		// Buying flips bike 1's character to '1'.
		Assert.Equal("110000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
		Assert.Equal("100", page.Cashtext.text);
		Assert.True(page.Playbutton.activeSelf && !page.Buybutton.activeSelf);
		page.Playclicked();
		Assert.True(Menupage.Obj.Loadingset.activeSelf);
		Host.Frame();
		// Play on an owned bike shows the loading overlay, and by the next frame the menu scene's
		// page is gone and the player's bike exists.
		Assert.False(page);
		Assert.Equal("Player", Gamecontrol.Obj.name);
	}

	[Fact]
	public void Store_opens_for_too_little_cash_and_goes_back_to_the_bike_page()
	{
		Upgradepage page = Get<Upgradepage>();
		page.Upgradeup();
		page.Nextbike();
		// With 0 cash the purchase fails, nothing is unlocked, and the store page opens instead.
		page.Buybike();
		Host.Run(1.1f);
		Assert.Equal("100000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
		Assert.False(page.gameObject.activeSelf);
		Storepage store = Get<Storepage>();
		Assert.True(store.gameObject.activeSelf);
		store.Showupgradenow();
		Host.Run(1.1f);
		Assert.False(store.gameObject.activeSelf);
		Assert.True(page.gameObject.activeSelf);
	}

	[Fact]
	public void Settings_mute_and_unmute_then_go_back()
	{
		Menupage.Obj.ShowSettingsnow();
		Host.Run(1.6f);
		Settingspage page = Get<Settingspage>();
		Assert.True(page.gameObject.activeSelf);
		Assert.False(Get<Modeselectionpage>().gameObject.activeSelf);
		page.Soundofffunc();
		Assert.Equal(0, AudioListener.volume);
		// Muting shows the Soundon button and hides Soundoff, so the visible button always undoes
		// the current state.
		Assert.True(page.Soundon.activeSelf && !page.Soundoff.activeSelf);
		page.Soundonfunc();
		Assert.Equal(1, AudioListener.volume);
		Assert.True(page.Soundoff.activeSelf && !page.Soundon.activeSelf);
		page.ShowMenunow();
		Host.Run(1.1f);
		Assert.False(page.gameObject.activeSelf);
		Assert.True(Get<Modeselectionpage>().gameObject.activeSelf);
	}

	[Fact]
	public void Profile_saves_a_name_of_four_letters_and_a_picture()
	{
		Profilepage page = Get<Profilepage>();
		page.gameObject.SetActive(true);
		page._Inputfieldref.text = "Ann";
		page.Continuebuttonclicked();
		// A three-letter name is rejected: the validation text shows, the page stays and no name
		// is saved.
		Assert.True(page.Validationtext.gameObject.activeSelf);
		Assert.True(page.gameObject.activeSelf);
		Assert.False(PlayerPrefs.HasKey(Upgradepage.Username));
		// The picture index is saved as soon as it is picked, without Continue.
		page.Selecteduserpic(2);
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Selecteduserpicindex));
		page._Inputfieldref.text = "Anna";
		page.Continuebuttonclicked();
		Assert.Equal("Anna", PlayerPrefs.GetString(Upgradepage.Username));
		Assert.False(page.gameObject.activeSelf);
		page.gameObject.SetActive(true);
		// Once a name is saved, the page closes again as soon as it is re-enabled.
		Assert.False(page.gameObject.activeSelf);
	}

	[Fact]
	public void Unlock_all_buttons_hide_once_all_bikes_are_owned_and_all_challenges_won()
	{
		Upgradepage bikes = Get<Upgradepage>();
		bikes.Upgradeup();
		GameObject bikebutton = Find("Unlockallbikes");
		Assert.True(bikebutton.activeSelf);
		// The sum of all prices is enough to buy the other eight bikes in turn.
		Upgradepage.Addcash(bikes.Bikeprices.Sum());
		for (int i = 1; i < 9; i++)
		{
			bikes.Nextbike();
			bikes.Buybike();
		}
		Assert.Equal("111111111", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
		bikes.ShowMenunow();
		Host.Run(1.1f);
		// The page has to be reopened before the unlock-all button reflects the full set.
		bikes.Upgradeup();
		Assert.False(bikebutton.activeSelf);

		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		Missionselectionpage challenges = Get<Missionselectionpage>();
		Assert.True(challenges.Unlockallchallenges.activeSelf);
		for (int number = 0; number < 14; number++)
		{
			Win(number);
			// Winning each challenge in order unlocks the next; challenges 5 and above run
			// two-way.
			Assert.Equal(number > 4, Menupage.Checkistwoway);
		}
		// The initial 1 plus the 14 wins.
		Assert.Equal(15, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		// Fetched again because each Next reloads the Menu scene, and the earlier reference
		// belongs to the previous load.
		challenges = Get<Missionselectionpage>();
		Assert.False(challenges.Unlockallchallenges.activeSelf);
		Assert.All(challenges.Totallocks, l => Assert.False(l.activeSelf));
	}

	[Fact]
	public void Menu_page_and_its_service_buttons()
	{
		Get<Modeselectionpage>().ShowMenunow();
		Host.Run(1.1f);
		Assert.True(Menupage.Obj.gameObject.activeSelf);
		Assert.False(Get<Modeselectionpage>().gameObject.activeSelf);
		Menupage.Obj.Showachievements();
		// Each service button sends its request name to AdManager.
		Assert.Equal("ShowAchievements", AdManager.instance.Lastrequest);
		Menupage.Obj.Showleaderboard();
		Assert.Equal("ShowLeaderBoards", AdManager.instance.Lastrequest);
	}

	[Fact]
	public void Back_from_a_race_reopens_the_page_the_player_came_from()
	{
		Race();
		// After an endless ride, Next returns to the day/night page rather than the menu page.
		Next();
		Assert.True(Get<Daynightmodeselection>().gameObject.activeSelf);
		Assert.False(Get<Menupage>().gameObject.activeSelf);

		Get<Daynightmodeselection>().Showmodespage();
		Host.Run(1.1f);
		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		Win(0);
		// After a challenge, Next returns to the challenge page.
		Assert.True(Get<Missionselectionpage>().gameObject.activeSelf);
		Assert.False(Get<Daynightmodeselection>().gameObject.activeSelf);

		Get<Missionselectionpage>().Showmodenow();
		Host.Run(1.1f);
		Get<Modeselectionpage>().Multiplayerbuttonclick();
		Ride();
		Next();
		// After a multiplayer race, Next returns to the bike page.
		Assert.True(Get<Upgradepage>().gameObject.activeSelf);
		Assert.False(Get<Missionselectionpage>().gameObject.activeSelf);
	}
}
