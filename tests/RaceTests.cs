/*
 * Tests that drive the bike racing game through its menu, UI handlers and simulated input, then
 * check game objects, static game state and saved preferences. Host.Run advances simulated time
 * and Host.Frame advances a single frame. Most tests start from Race(), which returns the player's
 * Gamecontrol. They then read the UIcontrol, Loopcontrol, AIvehilcecontrol and Camfollow instances
 * through their Obj fields. Static values such as Gamestopnow, Intronow and Collectedcoins outlive
 * one ride, so tests that need a second ride call Next() first, and one test checks that Next
 * clears them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void Race_start_counts_down_then_rides_with_music_and_night_lights()
	{
		// The menu path runs from mode selection through the one-way choice to Play on the upgrade
		// page, with 0.6 s of time between clicks; passing true here leads to the night checks
		// below.
		Get<Modeselectionpage>().ShowDayNightmodeselection();
		Host.Run(0.6f);
		Get<Daynightmodeselection>().Onewayclicked(true);
		Host.Run(0.6f);
		Get<Upgradepage>().Playclicked();
		Host.Frame();
		UIcontrol ui = UIcontrol.Obj;
		Gamecontrol bike = Gamecontrol.Obj;
		string[] counts = { "3", "2", "1", "Go" };
		// The extra 0.1 s moves each one-second sample past the tick, so the loop reads the
		// countdown text at 1.1, 2.1, 3.1 and 4.1 s after Play.
		Host.Run(0.1f);
		foreach (string count in counts)
		{
			Host.Run(1);
			Assert.Equal(count, ui.Introtext.text);
		}
		// The intro is still on after "Go"; 1.9 s more must end it, with the bike over 30 units
		// further along z and the shown speed at 40.
		Assert.True(Gamecontrol.Intronow);
		float start = bike.transform.position.z;
		Host.Run(1.9f);
		Assert.False(Gamecontrol.Intronow);
		Assert.True(bike.transform.position.z > start + 30);
		Assert.Equal("40", ui.Bikespeedtext.text);
		Assert.True(int.Parse(ui.Ingamedistancetravelled.text) > 5);
		Assert.True(ui.Playbgaudiosource.isPlaying);
		Assert.Equal(ui.Nightcolor, RenderSettings.ambientLight);
		Assert.Equal(ui.Directionlightcolor, ui.Directionlightref.color);
		Assert.True(bike.Sportlightobj.gameObject.activeSelf);

		// A second ride with false must use lighting other than the night ambient, fog and skybox.
		Next();
		Get<Daynightmodeselection>().Onewayclicked(false);
		Ride();
		Assert.NotEqual(UIcontrol.Obj.Nightcolor, RenderSettings.ambientLight);
		Assert.NotEqual(UIcontrol.Obj.Nightfogcolor, RenderSettings.fogColor);
		Assert.NotSame(UIcontrol.Obj.Nightskybox, RenderSettings.skybox);
	}

	[Fact]
	public void Controls_throttle_brake_steer_and_boost()
	{
		Gamecontrol bike = Race();
		UIcontrol ui = UIcontrol.Obj;
		// Half a second of throttle lifts speed from 40 to 50, and half a second of braking brings
		// it back to 40, checked to one decimal.
		ui.Accelnow();
		Host.Run(0.5f);
		Assert.Equal(50, bike.speed);
		ui.Idlenow();
		ui.Deaccel();
		Host.Run(0.5f);
		Assert.Equal(40, bike.speed, 1);
		ui.Idlenow();

		// ShowTitlcontrol clears IsTilt and shows the arrow buttons, while Showarrowcontrol sets
		// IsTilt.
		ui.ShowTitlcontrol();
		Assert.False(UIcontrol.IsTilt);
		Assert.True(ui.Arrowkeycontrols.activeSelf && !ui.Tiltcontrols.activeSelf);
		float x = bike.transform.position.x;
		ui.Leftmove();
		Host.Run(0.3f);
		Assert.True(bike.transform.position.x < x);
		ui.Idlenow();
		// x is read again after a 0.4 s idle, so the right-steer check starts from where the left
		// steer left the bike.
		Host.Run(0.4f);
		x = bike.transform.position.x;
		ui.Rightmove();
		Host.Run(0.3f);
		Assert.True(bike.transform.position.x > x);
		ui.Idlenow();

		ui.Showarrowcontrol();
		Assert.True(UIcontrol.IsTilt);
		x = bike.transform.position.x;
		// In tilt mode, a negative tilt moves the bike to lower x.
		Host.SetTilt(-0.2f);
		Host.Run(0.2f);
		Assert.True(bike.transform.position.x < x);
		Host.SetTilt(0);

		// With Keys control, the Horizontal axis steers, and +1 moves the bike to higher x.
		bike._Controltype = Gamecontrol.Controltype.Keys;
		x = bike.transform.position.x;
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.2f);
		Assert.True(bike.transform.position.x > x);
		Host.SetAxis("Horizontal", 0);

		// Left Control fills the meter to 1, and fill tracks Boostercount / 100. One second of
		// boost takes speed past Maxspeed and lowers the count from 100 to 90.
		Host.PressKey(KeyCode.LeftControl);
		Host.Frame();
		Assert.Equal(1, ui.Boosterfillimg.fillAmount);
		ui.BoosterClicked();
		Host.Run(1);
		Assert.True(bike.IsBooster && bike.Nitroeffect.activeSelf);
		Assert.True(bike.speed > bike.Maxspeed);
		Assert.Equal(90, bike.Boostercount, 0);
		// Going idle ends the boost by the next frame.
		ui.Idlenow();
		Host.Frame();
		Assert.False(bike.IsBooster);
	}

	[Fact]
	public void Endless_road_moves_each_next_piece_ahead_in_turn()
	{
		Gamecontrol bike = Race();
		Loopcontrol road = Loopcontrol.Obj;
		// The three track pieces are reused in turn by index piece % 3. Moving to z 960, 2960 and
		// 4960 makes pieces 1, 2 and 0 current, places them at 2000, 4000 and 6000, and turns off
		// the previous piece's trigger.
		for (int piece = 1; piece <= 3; piece++)
		{
			Move(bike, piece * 2000 - 1040);
			Assert.Equal(piece % 3, road.Currenttracknumber);
			GameObject track = road.Alltracks[piece % 3];
			Assert.True(track.activeSelf && track.GetComponent<Trackpiece>().Triggerobj.activeSelf);
			Assert.Equal(piece * 2000, track.transform.position.z);
			Assert.False(road.Alltracks[piece - 1].GetComponent<Trackpiece>().Triggerobj.activeSelf);
		}
	}

	[Fact]
	public void Traffic_drives_comes_towards_the_bike_on_two_way_and_is_pooled_behind()
	{
		Gamecontrol bike = Race(true);
		AIvehilcecontrol traffic = AIvehilcecontrol.Obj;
		// Each traffic vehicle's MovingAICar is on its first child.
		MovingAICar[] cars = traffic.Allvehilces.Select(v => v.transform.GetChild(0).GetComponent<MovingAICar>()).ToArray();
		Assert.True(cars.Length >= 10);
		Assert.Contains(cars, c => c.Istwoway);
		Assert.Contains(cars, c => !c.Istwoway);
		float[] z = cars.Select(c => c.transform.position.z).ToArray();
		Host.Frame();
		// After one frame, two-way cars sit at negative x and have moved to lower z, towards the
		// bike. One-way cars sit at x ≥ 0 and have not moved to lower z.
		for (int i = 0; i < cars.Length; i++)
		{
			Assert.Equal(cars[i].transform.position.x < 0, cars[i].Istwoway);
			Assert.Equal(cars[i].Istwoway, cars[i].transform.position.z < z[i]);
		}

		// Once the bike is 1000 ahead and 2.1 s have passed, every car is inactive, back in
		// Poolvehicles and no longer marked two-way.
		Move(bike, bike.transform.position.z + 1000);
		Host.Run(2.1f);
		Assert.All(cars, c => Assert.False(c.gameObject.activeSelf || c.Istwoway));
		Assert.All(cars, c => Assert.Contains(c.gameObject, traffic.Poolvehicles));

		// Space shortens the spawn interval by 0.15 s, checked to three decimals.
		float interval = traffic.AIgeneratetime;
		Host.PressKey(KeyCode.Space);
		Host.Frame();
		Assert.Equal(interval - 0.15f, traffic.AIgeneratetime, 3);
	}

	[Fact]
	public void Overtaking_scores_fills_the_booster_and_cheers_every_tenth()
	{
		Gamecontrol bike = Race(false, 0.1f);
		UIcontrol ui = UIcontrol.Obj;
		int cheers = 0, overtakes = 0;
		// Each pass makes one overtake through Touch and must deactivate Scoretrigger. Scores run
		// from 3 to 9, and a score above 6 shows the expert text. When such a score falls on an
		// overtake index that is a multiple of 10, clip 5 plays. The loop ends after two cheers or
		// 200 overtakes.
		for (; cheers < 2 && overtakes < 200; overtakes++)
		{
			// The clip and texts are reset first, so each pass sees only this overtake's output.
			bike.Playervoicesource.clip = null;
			ui.Experttextobj.SetActive(false);
			foreach (var text in ui.Scoretexts) text.gameObject.SetActive(false);
			Assert.False(Touch("Scoretrigger").activeSelf);
			int score = int.Parse(ui.Scoretexts[0].text.TrimStart('+'));
			Assert.InRange(score, 3, 9);
			Assert.Equal(score > 6, ui.Experttextobj.activeSelf);
			bool cheer = score > 6 && overtakes % 10 == 0;
			Assert.Equal(cheer, bike.Playervoicesource.clip == bike.Playervoiceclips[5]);
			if (cheer) cheers++;
		}
		// By the second cheer, the overtakes have filled the booster to 100.
		Assert.Equal(2, cheers);
		Assert.Equal(overtakes, ui.Overtakenvehiclecount);
		Assert.Equal(100, bike.Boostercount);
		Assert.Equal(1, ui.Boosterfillimg.fillAmount);
	}

	[Fact]
	public void Coins_ridden_through_are_collected_and_counted()
	{
		Gamecontrol bike = Race();
		// The coin set sits 3 ahead and 0.5 below the bike. Only coins with a positive x scale
		// count as shown, and 0.7 s of riding must collect exactly those and set every scale to 0.
		Object made = Object.Instantiate(Resources.Load("Coinset"), bike.transform.position + new Vector3(0, -0.5f, 3), Quaternion.identity);
		GameObject[] coins = ((GameObject)made).GetComponent<Coinset>().Allcoins;
		int shown = coins.Count(c => c.transform.localScale.x > 0);
		Host.Run(0.7f);
		Assert.Equal(shown, Gamecontrol.Collectedcoins);
		Assert.Equal(shown.ToString(), UIcontrol.Obj.Ingamecollectedcoins.text);
		Assert.All(coins, c => Assert.Equal(0, c.transform.localScale.x));
		Assert.Contains(bike.Coineffect, e => e.activeSelf);
		// The coin effects are gone 1.1 s later.
		Host.Run(1.1f);
		Assert.DoesNotContain(bike.Coineffect, e => e.activeSelf);
	}

	[Fact]
	public void Booster_pickups_fill_the_meter_and_are_reused_ahead()
	{
		Gamecontrol bike = Race();
		// After 21 s there are five booster pickups. Touching one hides it and adds 30 to the
		// count, shown as 0.3 fill, and 5 s later it is active again more than 500 ahead.
		Host.Run(21);
		AIvehilcecontrol traffic = AIvehilcecontrol.Obj;
		Assert.Equal(5, traffic.Boosters.Count);
		GameObject pickup = traffic.Boosters[0];
		pickup.transform.position = bike.transform.position;
		Host.Frame();
		Assert.False(pickup.activeSelf);
		Assert.Equal(30, bike.Boostercount);
		Assert.Equal(0.3f, UIcontrol.Obj.Boosterfillimg.fillAmount, 3);
		Host.Run(5);
		Assert.True(pickup.activeSelf);
		Assert.True(pickup.transform.position.z > bike.transform.position.z + 500);
	}

	[Fact]
	public void Crash_throws_the_vehicle_aside_and_shows_the_revive_page_then_the_results()
	{
		Gamecontrol bike = Race();
		UIcontrol ui = UIcontrol.Obj;
		// The car from Vehicleahead(bike, 0.5f, 4) must crash within 0.2 s. The game stops, the
		// car gets direction 1 and body layer 9, and the controls give way to the glass effect.
		MovingAICar car = Vehicleahead(bike, 0.5f, 4);
		Host.Run(0.2f);
		Assert.True(Gamecontrol.Gamestopnow && car.IsCrashed);
		Assert.Equal(1, car.Crashdirection);
		Assert.Equal(9, car.Bodyobj.layer);
		Assert.True(ui.Glasseffectimage.activeSelf && !ui.Ingamecontrols.activeSelf);
		// Over 2 s the car is thrown more than 10 towards +x and the revive page opens. Its timer
		// image is near half after 2.5 s more, and 2.6 s later the results page shows "NEXT".
		float x = car.transform.position.x;
		Host.Run(2);
		Assert.True(car.transform.position.x > x + 10);
		Assert.False(car.IsCrashed);
		Assert.True(ui.Resumpageset.activeSelf);
		Host.Run(2.5f);
		Assert.InRange(ui.Resumeimage.fillAmount, 0.4f, 0.6f);
		Host.Run(2.6f);
		Assert.False(ui.Resumpageset.activeSelf);
		Assert.True(ui.Levelcompleteset.activeSelf);
		Assert.Equal("NEXT", ui.Nextbuttontext.text);
	}

	[Fact]
	public void Revive_by_video_replays_the_countdown_and_resumes_with_a_shield()
	{
		Gamecontrol bike = Race();
		UIcontrol ui = UIcontrol.Obj;
		Vehicleahead(bike, 0, 4);
		Host.Run(2.3f);
		// The reward video hides the revive page and replays the countdown from "3" while the game
		// stays stopped.
		ui.watchvideobuttonclicked();
		Assert.Equal("ShowRewardVideo", AdManager.instance.Lastrequest);
		Assert.False(ui.Resumpageset.activeSelf);
		Host.Run(1.1f);
		Assert.Equal("3", ui.Introtext.text);
		Assert.True(Gamecontrol.Gamestopnow);
		// After the countdown the shield is on, so a second hit leaves the game running and Health
		// at 100. The shield is off within 3.1 s of that hit.
		Host.Run(4);
		Assert.False(Gamecontrol.Gamestopnow);
		Assert.True(bike.Shieldobj.activeSelf);
		Assert.Equal(100, bike.Health);
		Vehicleahead(bike, 0, 4);
		Host.Run(0.5f);
		Assert.False(Gamecontrol.Gamestopnow);
		Assert.Equal(100, bike.Health);
		Host.Run(2.6f);
		Assert.False(bike.Shieldobj.activeSelf);
	}

	[Fact]
	public void Pause_freezes_resume_goes_on_and_home_shows_the_results()
	{
		Gamecontrol bike = Race();
		UIcontrol ui = UIcontrol.Obj;
		ui.Showpauseset();
		// While paused, z stays fixed for a full second; Hidepauseset lets the bike move again.
		float z = bike.transform.position.z;
		Host.Run(1);
		Assert.True(ui.Pauseset.activeSelf);
		Assert.Equal(z, bike.transform.position.z);
		ui.Showmoregamesfunc();
		Assert.Equal("ShowMoreGames", AdManager.instance.Lastrequest);
		ui.Hidepauseset();
		Host.Run(0.1f);
		Assert.True(bike.transform.position.z > z);
		ui.Showpauseset();
		// Going home from the pause page restores timeScale 1, stops the game and shows the
		// results.
		ui.Homeclicked();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Gamecontrol.Gamestopnow);
		Assert.True(ui.Levelcompleteset.activeSelf && !ui.Pauseset.activeSelf);
	}

	[Fact]
	public void Results_bank_the_coins_and_next_clears_the_run()
	{
		// Cash starts at 50, and the three coins are banked to 53 on Homeclicked. Next keeps that
		// total while clearing coins, distance and the stop flag.
		Upgradepage.Addcash(50);
		Race();
		UIcontrol ui = UIcontrol.Obj;
		for (int i = 0; i < 3; i++) Touch("Coin");
		for (int i = 0; i < 2; i++) Touch("Scoretrigger");
		ui.Homeclicked();
		Assert.Equal("3", ui.Collectedcoins.text);
		Assert.Equal("2", ui.Overtakecounttext.text);
		// The distance is shown rounded up.
		Assert.Equal(Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString(), ui.Travelleddistance.text);
		Assert.Equal(53, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Next();
		Assert.True(Menupage.Obj);
		Assert.Equal(0, Gamecontrol.Collectedcoins);
		Assert.Equal(0, Gamecontrol.Travelleddistance);
		Assert.False(Gamecontrol.Gamestopnow);
		Assert.Equal(53, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void Camera_cycles_three_views_and_view_three_hides_the_help_for_good()
	{
		Gamecontrol bike = Race();
		Camfollow cam = Camfollow.Obj;
		// The camera help shows on the first ride. Pressing through the views gives view 2
		// (centred at x 0), then view 3, then view 1 with no parent.
		Assert.True(UIcontrol.Obj.Camerahelpobj.activeSelf);
		cam.Checkcamveiew();
		Host.Frame();
		Assert.Equal(2, cam.Camviewvalue);
		Assert.Equal(0, cam.transform.position.x);
		cam.Checkcamveiew();
		Host.Frame();
		Assert.Equal(3, cam.Camviewvalue);
		// View 3 rides the first-person point, shows the hands, hides the rider and hides the
		// help.
		Assert.Same(bike.Fpsviewobj.transform, cam.transform.parent);
		Assert.True(bike.Playerhands.activeSelf && !bike.Playeranim.gameObject.activeSelf);
		Assert.False(UIcontrol.Obj.Camerahelpobj.activeSelf);
		cam.Checkcamveiew();
		Assert.Equal(1, cam.Camviewvalue);
		Assert.Null(cam.transform.parent);
		Next();
		Get<Daynightmodeselection>().Onewayclicked(false);
		Ride();
		// The help stays hidden on a later ride.
		Assert.False(UIcontrol.Obj.Camerahelpobj.activeSelf);
	}

	[Fact]
	public void Video_pays_200_coins()
	{
		Race();
		// The 200-coin reward is written straight to Totalcash.
		UIcontrol.Obj.WatchVideo200Coins();
		Assert.Equal(200, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void Effects_hide_pickups_spin_and_a_part_follows_the_bike()
	{
		Gamecontrol bike = Race();
		// The Booster prefab is placed 200 ahead so a Checkbooster exists. Its y rotation must
		// advance 50 degrees over the next second.
		Object.Instantiate(Resources.Load("Booster"), bike.transform.position + new Vector3(0, 0, 200), Quaternion.identity);
		Touch("Coin");
		float turned = Get<Checkbooster>().transform.eulerAngles.y;
		Assert.True(bike.Coineffect[0].activeSelf);
		Host.Run(1);
		Assert.False(bike.Coineffect[0].activeSelf);
		Followcam part = Get<Followcam>();
		// Followcam keeps Distance behind the bike on z.
		Assert.Equal(bike.transform.position.z - part.Distance, part.transform.position.z, 3);
		Assert.Equal(50, Get<Checkbooster>().transform.eulerAngles.y - turned, 1);
	}
}
