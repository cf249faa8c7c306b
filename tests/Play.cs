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
	/// Day, one-way unless said, the chosen bike, then the 5-second intro.
	/// </summary>
	protected static Gamecontrol Race(bool twoway = false)
	{
		Get<Modeselectionpage>().ShowDayNightmodeselection();
		Host.Run(0.6f);
		if (twoway) Get<Daynightmodeselection>().Twowayclicked(false);
		else Get<Daynightmodeselection>().Onewayclicked(false);
		return Ride();
	}

	protected static Gamecontrol Ride()
	{
		Host.Run(0.6f);
		Get<Upgradepage>().Playclicked();
		Host.Run(5.1f);
		return Gamecontrol.Obj;
	}
}
