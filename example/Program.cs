// The host's part: starts the game as Unity's player would. It registers the scenes and prefabs of
// Scenes.cs, loads "Menu" and reads one command a line from standard input as the player's taps
// and tilts (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene("Menu");
		Host.Frame();
		string line;
		// Reads until standard input ends; each result is written with no added newline, so a
		// command that returns an empty string prints nothing at all.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Command(line.Trim()));
			}
			catch (Exception e)
			{
				// Methods called through reflection throw their errors wrapped, so the inner
				// message is the one shown, and the loop then goes on with the next line.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static string Command(string line)
	{
		// Splits at the first space only, so in "type Ann Lee" the argument is "Ann Lee"; with no
		// space the argument is null.
		string[] words = line.Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "":
				return "";
			case "show":
				return Show();
			case "wait":
				// Wait, tilt and type return here and skip the closing frame below.
				Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				return "";
			case "tilt":
				Host.SetTilt(float.Parse(argument, CultureInfo.InvariantCulture));
				return "";
			case "type":
				UnityEngine.Object.FindObjectsOfType<InputField>(false).First().text = argument;
				return "";
			case "key":
				Host.PressKey(Enum.Parse<KeyCode>(argument));
				break;
			case "open":
				Find(argument).gameObject.SetActive(true);
				break;
			default:
				// A line such as "Upgradepage.Nextbike" names a component type and a public method
				// on it; every parameter gets the same argument, converted to its type.
				string[] call = words[0].Split('.');
				Component target = Find(call[0]);
				MethodInfo method = target.GetType().GetMethod(call[1]) ?? throw new ArgumentException("no button " + words[0]);
				object[] values = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				method.Invoke(target, values);
				break;
		}
		Host.Frame();
		return "";
	}

	// Inactive ones too, as a Unity button can call a method on an inactive page.
	static Component Find(string type) =>
		UnityEngine.Object.FindObjectsOfType<Component>(true).FirstOrDefault(c => c.GetType().Name == type) ?? throw new ArgumentException("nothing is " + type);

	static string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (GameObject canvas in Host.Objects.Where(o => o.name == "Canvas")) Print(canvas.transform, 0, screen);
		return screen.ToString();
	}

	static void Print(Transform item, int depth, StringBuilder screen)
	{
		// An inactive object is left out together with all of its children.
		if (!item.gameObject.activeSelf) return;
		screen.Append(new string(' ', depth * 2)).Append(item.name);
		if (item.GetComponent<Text>() is Text label) screen.Append(": ").Append(label.text);
		// A full image prints nothing extra; one filled to 0.5 prints " fill 0.50".
		if (item.GetComponent<Image>() is Image image && image.fillAmount < 1) screen.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		screen.AppendLine();
		for (int i = 0; i < item.childCount; i++) Print(item.GetChild(i), depth + 1, screen);
	}
}
