using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the engine's reset and the game's statics as they were at first load,
/// then plays as the player does: load the Menu scene, press buttons, let frames run.
/// </summary>
public abstract class Play
{
	static Dictionary<FieldInfo, object> statics;

	protected Play()
	{
		IEnumerable<FieldInfo> fields = typeof(Gamecontrol).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		statics ??= fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (var field in statics) field.Key.SetValue(null, field.Value);
		Host.Reset();
		Random.InitState(7);
		Scenes.Register();
		Host.LoadScene("Menu");
		Host.Run(1.6f);
	}

	protected static T Get<T>() where T : Component => Object.FindObjectsOfType<T>(true).First();
	protected static GameObject Find(string name) => Host.Objects.First(o => o.name == name);

	/// <summary>
	/// Day, one-way unless said, the chosen bike, then the wait (the 5-second intro unless said).
	/// </summary>
	protected static Gamecontrol Race(bool twoway = false, float wait = 5.1f)
	{
		Get<Modeselectionpage>().ShowDayNightmodeselection();
		Host.Run(0.6f);
		if (twoway) Get<Daynightmodeselection>().Twowayclicked(false);
		else Get<Daynightmodeselection>().Onewayclicked(false);
		return Ride(wait);
	}

	protected static Gamecontrol Ride(float wait = 5.1f)
	{
		Host.Run(0.6f);
		Get<Upgradepage>().Playclicked();
		Host.Run(wait);
		return Gamecontrol.Obj;
	}

	/// <summary>
	/// Something the bike rides through this frame: a trigger with the tag the game reads.
	/// </summary>
	protected static GameObject Touch(string tag, string name = null)
	{
		GameObject thing = new GameObject(name ?? tag) { tag = tag };
		thing.AddComponent<BoxCollider>().isTrigger = true;
		thing.transform.position = Gamecontrol.Obj.transform.position;
		Host.Frame();
		return thing;
	}

	protected static void Move(Component rider, float z)
	{
		Vector3 at = rider.transform.position;
		rider.transform.position = new Vector3(at.x, at.y, z);
		Host.Frame();
	}

	protected static MovingAICar Vehicleahead(Component rider, float x, float z)
	{
		Object made = Object.Instantiate(Resources.Load("Prefabs/Vehicle1"), rider.transform.position + new Vector3(x, 0.3f, z), Quaternion.identity);
		return ((GameObject)made).transform.GetChild(0).GetComponent<MovingAICar>();
	}

	/// <summary>
	/// From the challenge page: plays the challenge, reaches its goal and comes back.
	/// </summary>
	protected static void Win(int number)
	{
		Get<Missionselectionpage>().Challengeclicked(number);
		Reach(Ride(), UIcontrol.Obj.Allmissions[number]);
		Next();
	}

	/// <summary>
	/// Next on the results page, then the Menu scene until its page has slid in.
	/// </summary>
	protected static void Next()
	{
		UIcontrol.Obj.Nextbuttonclicked();
		Host.Run(1.7f);
	}

	protected static void Reach(Gamecontrol bike, UIcontrol.Missiondata goal)
	{
		switch (goal.Currentmissintype)
		{
			case UIcontrol.Missiondata.Missiontype.Coins:
				for (int i = 0; i < goal.Cointargetvalue; i++) Touch("Coin");
				break;
			case UIcontrol.Missiondata.Missiontype.Distance:
				Move(bike, bike.transform.position.z + goal.Distancevalue * 4);
				break;
			case UIcontrol.Missiondata.Missiontype.Overtake:
				for (int i = 0; i < goal.Overtakevalue; i++) Touch("Scoretrigger", "Heavy Scoretrigger");
				break;
			case UIcontrol.Missiondata.Missiontype.Checkpoint:
				Move(bike, UIcontrol.Obj.Checkpointobj.transform.position.z);
				break;
			case UIcontrol.Missiondata.Missiontype.Booster:
				for (int i = 0; i < goal.Boostervalue; i++) Touch("Booster");
				break;
		}
		Host.Run(2.6f);
	}
}
