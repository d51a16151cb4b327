// The Unity player's part: the build order, each command's input and frames, and the screen.
using System;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Loads menu, then LapSelect.</summary>
	public static void Start()
	{
		Engine.levels = Scenes.levels;
		Engine.buildScene = Scenes.Build;
		Application.LoadLevel("menu");
		Engine.Frame();
		Run("load LapSelect");
	}

	/// <summary>Runs one command; one frame more follows it, so that a level it loaded has started.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		GameObject o = Find(arg);
		float seconds;
		switch (words[0])
		{
		case "swipe":
			if (arg != "left" && arg != "right") goto default;
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(arg == "left" ? -5 : 5, 0) } };
			Engine.Frame();
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
			break;
		case "tap":
			if (!o) { Console.WriteLine(arg + " is not an active object"); return; }
			Input.mousePosition = o.transform.position;
			Input.mouseDown = true;
			Engine.Frame();
			Input.mouseUp = true;
			break;
		case "key":
			if (!Enum.TryParse(arg, out Input.keyDown)) goto default;
			break;
		case "wait":
			if (!float.TryParse(arg, out seconds)) goto default;
			for (int i = 1; i < Math.Round(seconds * 50); i++) Engine.Frame();
			break;
		case "trigger":
			GameObject car = Find("car");
			if (!o || !car) { Console.WriteLine(arg + " or the player's car is not an active object"); return; }
			car.SendMessage("OnTriggerEnter", o.GetComponent<Collider>());
			break;
		case "finish":
			Application.LoadLevel("ending");
			break;
		case "load":
			Application.LoadLevel(arg);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject Find(string name)
	{
		return Array.Find(GameObject.FindObjectsOfType(typeof(GameObject)), o => o.name == name) as GameObject;
	}

	/// <summary>The level, each active object, the prefs, and the settings on the load object.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder("level " + Application.loadedLevelName + "\n");
		foreach (GameObject o in GameObject.FindObjectsOfType(typeof(GameObject)))
		{
			TextMesh text = o.GetComponent<TextMesh>();
			s.Append(text ? o.name + ": " + text.text : o.name).Append('\n');
		}
		foreach (var pref in PlayerPrefs.ints) s.Append(pref.Key + "=" + pref.Value + "\n");
		IRDSLevelLoadVariables v = GameObject.FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		return s.Append("load: " + v.playerName + ", " + v.raceModes + ", " + v.numberOfAiCars + " AI cars, "
			+ v.laps + " laps, " + v.selectedCar + "\n").ToString();
	}
}
