/*
 * Plays the challenge, multiplayer and endless modes as a player would, using Play's helpers to
 * press the game's UI methods and advance time with Host.Run, then checks on-screen text, static
 * game flags and the PlayerPrefs totals. Each test starts from the state the Play constructor
 * restores, so the unlock count begins at 1 and cash at 0. Results are read from the shared
 * statics UIcontrol.Obj, AIcontrol.Obj and Gamecontrol, which each new ride replaces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GoalTests : Play
{
	[Fact]
	public void Missions_of_all_five_kinds_show_goal_and_timer_and_pay_when_reached()
	{
		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		// Indexed by mission number and compared exactly, so the trailing spaces in two of the
		// texts are part of the expected value.
		string[] goals = { "COLLECT 10 COINS", "TRAVEL 300 DISTANCE", "OVERTAKE 2 HEAVY VEHICLES", "REACH CHECK POINT ", "COLLECT 1 BOOSTERS " };
		// Order matters: winning mission n raises the unlock count from n+1 to n+2, which is what
		// opens mission n+1 for the next pass.
		for (int number = 0; number < 5; number++)
		{
			Get<Missionselectionpage>().Challengeclicked(number);
			Gamecontrol bike = Ride();
			UIcontrol ui = UIcontrol.Obj;
			UIcontrol.Missiondata goal = ui.Allmissions[number];
			Assert.Equal(goals[number], ui.MissionText.text);
			Host.Run(2);
			// Two seconds into the ride the display is one second below the mission time; for a
			// Missiontime of 90, left is 89 and the text is "1:29".
			int left = (int)goal.Missiontime - 1;
			Assert.Equal(left / 60 + ":" + (left % 60).ToString("00"), ui.Missiontimershowtext.text);
			// Read before the goal is reached so the payout can be checked as a difference.
			int cash = PlayerPrefs.GetInt(Upgradepage.Totalcash);
			Reach(bike, goal);
			Assert.Equal("MISSION COMPLETED!", ui.MissionText.text);
			Assert.True(ui.Levelcompleteset.activeSelf && Gamecontrol.Gamestopnow);
			Assert.Equal("YOU WON!", ui.Multiplayertext.text);
			Assert.Equal(number + 2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
			// The payout is the mission's reward plus its Cointargetvalue.
			Assert.Equal(cash + goal.Missionrewardvalue + goal.Cointargetvalue, PlayerPrefs.GetInt(Upgradepage.Totalcash));
			// Mission 2 is the overtake goal, and Reach touched two "Heavy Scoretrigger" objects,
			// so the counter shows 2.
			if (number == 2) Assert.Equal("2", ui.Overtakecounttext.text);
			Next();
		}
	}

	[Fact]
	public void A_challenge_pays_and_unlocks_only_on_its_first_clear()
	{
		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		Win(0);
		int cash = PlayerPrefs.GetInt(Upgradepage.Totalcash);
		Win(0);
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		// The second clear adds only 10 to cash and leaves the unlock count at 2.
		Assert.Equal(cash + 10, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void Running_out_of_time_offers_a_revive_that_adds_60_seconds_then_the_retry()
	{
		Get<Modeselectionpage>().ShowChallengeselection();
		Host.Run(0.6f);
		Get<Missionselectionpage>().Challengeclicked(0);
		Ride();
		UIcontrol ui = UIcontrol.Obj;
		ui.Deaccel();
		// Enough time to run out mission 0's clock, which stops the game and opens the revive
		// page.
		Host.Run(91);
		Assert.True(ui.Resumpageset.activeSelf && Gamecontrol.Gamestopnow && ui.Timerstopped);
		ui.watchvideobuttonclicked();
		Host.Run(6.1f);
		Assert.False(Gamecontrol.Gamestopnow);
		// After the revive and its 6.1 s wait, the clock shows 0:59.
		Assert.Equal("0:59", ui.Missiontimershowtext.text);
		Host.Run(59);
		Assert.True(ui.Resumpageset.activeSelf);
		// On the second timeout the revive page closes by itself after about 5 s and the results
		// page offers a retry.
		Host.Run(5.1f);
		Assert.True(ui.Levelcompleteset.activeSelf && !ui.Resumpageset.activeSelf);
		Assert.Equal("RETRY", ui.Nextbuttontext.text);
		Assert.Equal("YOU LOSE!", ui.Multiplayertext.text);
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
	}

	[Fact]
	public void Multiplayer_rider_rides_avoids_and_boosts_and_the_first_to_the_checkpoint_wins()
	{
		Get<Modeselectionpage>().Multiplayerbuttonclick();
		Gamecontrol bike = Ride();
		UIcontrol ui = UIcontrol.Obj;
		AIcontrol rider = AIcontrol.Obj;
		Assert.Equal("AIPlayer", rider.name);
		Assert.Null(rider.GetComponent<Gamecontrol>());
		Assert.Null(bike.GetComponent<AIcontrol>());
		Assert.InRange(bike.transform.position.z - rider.transform.position.z, -1, 1);
		Assert.InRange(ui.Multiplayertargetdistance, 800, 2399);
		// The checkpoint sits at 10 plus four units per target distance; a target of 1000 puts it
		// at z 4010.
		Assert.Equal(10 + ui.Multiplayertargetdistance * 4, ui.Checkpointobj.transform.position.z);
		Host.Run(1);
		Assert.True(AIcontrol.Travelleddistance > 0);
		Assert.True(ui.AIplayericon.transform.localPosition.x > 0 && ui.Playericon.transform.localPosition.x > 0);
		// A vehicle 4 units to the side does not block the rider, so it neither looks sideways nor
		// leans.
		Vehicleahead(rider, 4, 10);
		Host.Frame();
		Assert.False(rider.CheckLeftandRight || AIcontrol.Leftlean || AIcontrol.Rightlean);
		// A vehicle 0.5 units off the rider's line blocks it, and it leans left.
		Vehicleahead(rider, 0.5f, 10);
		Host.Frame();
		Assert.True(rider.CheckLeftandRight && AIcontrol.Leftlean && !AIcontrol.Rightlean);
		// The left lane fills while the rider still has a vehicle ahead: it turns right instead.
		Vehicleahead(rider, -1.5f, 10);
		Host.Frame();
		Assert.True(AIcontrol.Rightlean && !AIcontrol.Leftlean);
		// By about 30 s into the race the rider has used its booster.
		Host.Run(29);
		Assert.True(AIcontrol.Boosterclicked && rider.Nitroeffect.activeSelf);
		Move(bike, ui.Checkpointobj.transform.position.z);
		Host.Run(2.6f);
		Assert.Equal("YOU WON!", ui.Multiplayertext.text);
		Assert.True(ui.Levelcompleteset.activeSelf);
		Assert.True(Gamecontrol.Collectedcoins >= ui.Multiplayerrewardvalue);
		// Cash started at 0, so it equals the coins collected, which are at least the multiplayer
		// reward.
		Assert.Equal(Gamecontrol.Collectedcoins, PlayerPrefs.GetInt(Upgradepage.Totalcash));

		// Next within the rider's 4 s boost: the next race's rider starts without it.
		Next();
		Ride();
		Assert.False(AIcontrol.Boosterclicked);
	}

	[Fact]
	public void Multiplayer_crash_resumes_by_itself_and_the_computer_first_means_a_loss()
	{
		Get<Modeselectionpage>().Multiplayerbuttonclick();
		Gamecontrol bike = Ride();
		UIcontrol ui = UIcontrol.Obj;
		// A vehicle placed straight ahead of the player's bike makes it crash.
		Vehicleahead(bike, 0, 4);
		Host.Run(0.2f);
		Assert.True(Gamecontrol.Gamestopnow);
		Host.Run(2.1f);
		// In multiplayer the crash stops the game for about 2 s and play resumes without the
		// revive page.
		Assert.False(Gamecontrol.Gamestopnow || ui.Resumpageset.activeSelf);
		// A coin is collected so the final cash check compares against a nonzero count.
		Touch("Coin");
		// The rider reaches the checkpoint 0.3 s before the player, so the race is lost.
		Move(AIcontrol.Obj, ui.Checkpointobj.transform.position.z);
		Host.Run(0.3f);
		Move(bike, ui.Checkpointobj.transform.position.z);
		Host.Run(2.6f);
		Assert.True(ui.Challengefailed);
		Assert.Equal("YOU LOSE!", ui.Multiplayertext.text);
		// The collected coins are still paid into cash after a loss.
		Assert.Equal(Gamecontrol.Collectedcoins, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void Booster_meter_drains_while_held_and_stops_when_empty()
	{
		Gamecontrol bike = Race();
		Touch("Booster");
		UIcontrol.Obj.BoosterClicked();
		Host.Run(2);
		Assert.True(bike.IsBooster);
		// Compared with 0 decimal places, so the meter need only round to 10 after 2 s of
		// boosting.
		Assert.Equal(10, bike.Boostercount, 0);
		Host.Run(1.1f);
		Assert.False(bike.IsBooster || bike.Nitroeffect.activeSelf);
		Assert.True(bike.Boostercount <= 0);
		UIcontrol.Obj.Accelnow();
		Host.Run(1);
		// After the boost ends, one second of acceleration brings the speed back to exactly
		// Maxspeed.
		Assert.Equal(bike.Maxspeed, bike.speed);
	}

	[Fact]
	public void Pooled_vehicles_are_reused_ahead_once_more_than_twenty_wait()
	{
		Gamecontrol bike = Race();
		AIvehilcecontrol traffic = AIvehilcecontrol.Obj;
		// Jumps the bike ahead until more than 20 vehicles wait in the pool, giving up after 10
		// jumps.
		for (int i = 0; i < 10 && traffic.Poolvehicles.Count <= 20; i++)
		{
			Move(bike, bike.transform.position.z + 1000);
			Host.Run(2.1f);
		}
		GameObject car = traffic.Poolvehicles.First();
		Host.Run(1.1f);
		Assert.True(car.activeSelf);
		Assert.DoesNotContain(car, traffic.Poolvehicles);
		// The reused car comes back active, out of the pool, more than 400 units past the bike,
		// with its score trigger on again.
		Assert.True(car.transform.position.z > bike.transform.position.z + 400);
		Assert.True(car.GetComponent<MovingAICar>().Scoretriggerobj.activeSelf);
	}
}
