// The game's scenes in its build order, written as code since Unity's scene files are not: each object
// named as the scripts look it up, and the scripts' fields wired as a scene file would wire them. Art is
// missing, so sprites are blank. Every object stands apart, so that no two 1x1 colliders overlap.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The position in this array becomes Application.loadedLevel through Engine.Frame's
	/// Array.IndexOf, so final is level 4; loading a name that is missing here only prints a
	/// message.
	/// </summary>
	public static readonly string[] levels = { "menu", "pathselect", "LapSelect", "CarSelect", "final", "nightfinal", "ending" };
	/// <summary>
	/// Shared by every scene and not reset when a level loads, so row positions keep growing across
	/// loads.
	/// </summary>
	static int placed;

	/// <summary>
	/// Engine.Frame calls this after destroying every object that is not kept; final, nightfinal
	/// and any other unmatched name get the race.
	/// </summary>
	public static void Build(string level)
	{
		switch (level)
		{
		case "menu":
			MakeCamera("Main Camera", "MainCamera", -10);
			GameObject load = Make("load");
			load.tag = "load";
			load.AddComponent<IRDSLevelLoadVariables>();
			load.AddComponent<Forever>();
			break;
		case "pathselect":
			MakeCamera("Main Camera", "MainCamera", -10);
			break;
		case "LapSelect":
			LapSelect();
			break;
		case "CarSelect":
			CarSelect();
			break;
		case "ending":
			Ending();
			break;
		default:
			Race();
			break;
		}
	}

	static void LapSelect()
	{
		MakeCamera("Main Camera", "MainCamera", -10);
		CONTROLLAPS c = Make("CONTROLLAPS").AddComponent<CONTROLLAPS>();
		// At the slots that CONTROLLAPS.Start sets: s1 at v2, s2 at v3, s3 at v1.
		c.s1 = Showcase("s1", new Vector3(1.830447f, 0.9824414f, -2.950652f));
		c.s2 = Showcase("s2", new Vector3(8.047995f, 3.268265f, 2.698754f));
		c.s3 = Showcase("s3", new Vector3(-2.262268f, 3.419564f, 3.273458f));
		c.normal1 = new Sprite(); c.normal2 = new Sprite();
		c.servival1 = new Sprite(); c.servival2 = new Sprite();
		c.timeinterval1 = new Sprite(); c.timeinterval2 = new Sprite();
		// Each mode button starts on its first sprite; the tests expect a tap to switch the tapped
		// button to its second.
		c.normal = Mode("n", c.normal1);
		c.servival = Mode("s", c.servival1);
		c.timeinterval = Mode("t", c.timeinterval1);
		c.go = Button("go");
		c.buy = Button("buy", false);
		Button("back");
		c.lock2 = Make("lock2");
		c.lock3 = Make("lock3");
		c.loading = Make("loading");
		c.cointext = Text("coins");
	}

	static void CarSelect()
	{
		LevelCar l = Make("LevelCar").AddComponent<LevelCar>();
		l.main = MakeCamera("main", "MainCamera", -10);
		// Only main has the MainCamera tag, so Camera.main returns main and not scend.
		l.scend = MakeCamera("scend", "Untagged", -10);
		l.car1 = Make("car1");
		l.car2 = Make("car2", false);
		l.car3 = Make("car3", false);
		l.Price1 = Make("Price1");
		l.Price2 = Make("Price2");
		l.Price3 = Make("Price3");
		l.left = Button("left");
		l.right = Button("right");
		l.go = Button("go");
		l.buy = Button("buy", false);
		Button("back");
		l.basee = Make("basee");
		l.lock2 = Make("lock2");
		l.lock3 = Make("lock3");
		l.loading = Make("loading");
		l.cointext = Text("coins");
	}

	/// <summary>final and nightfinal: the race with its clock and pause menu.</summary>
	static void Race()
	{
		timer t = Make("timer").AddComponent<timer>();
		t.ui = MakeCamera("ui", "testCamera", -20);
		t.timetext = Text("time");
		t.pause = Make("pausepanel", false);
		t.loading = Make("loading");
		// Host's trigger command sends the named object's collider to the car, so s1 and s2 need
		// the BoxCollider that Button adds.
		foreach (string name in new[] { "to", "pause", "continue", "restart", "exit", "s1", "s2" }) Button(name);
		// Host finds the player's car by the name car, and its trigger reaches CheckPosition
		// through SendMessage on this object.
		Button("car").AddComponent<CheckPosition>();
	}

	static void Ending()
	{
		MakeCamera("Main Camera", "MainCamera", -10);
		MakeCamera("ui", "testCamera", -20);
		EndingScene e = Make("EndingScene").AddComponent<EndingScene>();
		e.RankText = Text("RankText");
		e.LapText = Text("LapText");
		e.RewardText = Text("RewardText");
		e.Goldenstar = Make("Goldenstar", false);
		e.Silverstar = Make("Silverstar", false);
		e.Brownsstar = Make("Brownsstar", false);
		e.loading = Make("loading", false);
		foreach (string name in new[] { "exit", "restart", "continue", "rate" }) Button(name);
	}

	static GameObject Make(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		// x is 20 + 2 * placed, read before the increment: the first object gets x 20, the next
		// 22, all on row y -20 at z 0.
		o.transform.position = new Vector3(20 + 2 * placed++, -20, 0);
		o.SetActive(active);
		return o;
	}

	static Camera MakeCamera(string name, string tag, float z)
	{
		// Cameras bypass Make, so they take no row slot and have no collider; z matters because
		// Physics.Raycast only reaches colliders whose z is at least the camera's.
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(0, 0, z);
		return o.AddComponent<Camera>();
	}

	static GameObject Button(string name, bool active = true)
	{
		GameObject o = Make(name, active);
		o.AddComponent<BoxCollider>();
		return o;
	}

	static GameObject Showcase(string name, Vector3 slot)
	{
		GameObject o = Button(name);
		o.transform.position = slot;
		return o;
	}

	static GameObject Mode(string name, Sprite first)
	{
		GameObject o = Button(name);
		o.AddComponent<SpriteRenderer>().sprite = first;
		return o;
	}

	static TextMesh Text(string name)
	{
		// The text stays null until a script sets it, and Host.Screen then prints the name with an
		// empty value.
		return Make(name).AddComponent<TextMesh>();
	}
}
