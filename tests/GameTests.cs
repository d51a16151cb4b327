/*
 * xUnit tests that drive the game with Host.Run commands, then read active objects, TextMesh
 * texts, prefs and the scripts' statics. The constructor resets the engine, sets those statics and
 * runs Host.Start, so each test begins on LapSelect with the load object built in menu. Engine
 * state, input, prefs and statics are all shared static state, which is why the assembly attribute
 * turns off parallel runs. Output also swaps Console.Out, which is process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each screen of the game does, played through the scenes and commands of the start, from
/// a clean engine, prefs and input, with the scripts' statics that a test reads set first.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		Engine.Reset();
		// These statics keep their values between tests, so each is set before Host.Start, whose
		// scenes read them; -4 is also the value the tests expect timer.time to return to after a
		// restart or exit.
		CONTROLLAPS.end = true;
		timer.time = -4;
		CheckPosition.position = 0;
		EndingScene.counter = 0;
		LevelCar.back = 0;
		Host.Start();
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	/// <summary>What the commands print.</summary>
	static string Output(params string[] lines)
	{
		// Captures only what these commands print, then puts the previous writer back so later
		// output reaches the real console.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run(lines);
		Console.SetOut(console);
		return output.ToString();
	}

	static bool Shown(string name)
	{
		// Host.Find sees only active objects, so an inactive or destroyed one counts as not shown.
		return Host.Find(name) != null;
	}

	static string Text(string name)
	{
		// The object must be active and have a TextMesh, or this throws.
		return Host.Find(name).GetComponent<TextMesh>().text;
	}

	static T Get<T>() where T : Component
	{
		return (T)GameObject.FindObjectOfType(typeof(T));
	}

	/// <summary>Saves a pref, then loads a level that reads it.</summary>
	static void Prefs(string level, string key, int value)
	{
		// The pref is set first because load runs two frames: the first builds the new scene at
		// its end, the second runs its Start, and both can see the value.
		PlayerPrefs.SetInt(key, value);
		Run("load " + level);
	}

	[Fact]
	public void SwipesTurnTheCarouselOneSlotAndStepTheTrack()
	{
		CONTROLLAPS c = Get<CONTROLLAPS>();
		// wait 1 is Math.Round(1 * 50) = 50, so the loop runs 49 frames, then Host.Run adds 2,
		// making 51 frames (1.02 s); the swipe adds 3 more, well over check's half-second move.
		Run("swipe left", "wait 1");
		Assert.Equal(2, c.lev);
		Assert.True(CONTROLLAPS.end);
		// Following check's slot rule for a left swipe: s1 moves from v2 to v1, s2 from v3 to v2,
		// and s3 from v1 to v3.
		Assert.Equal(new[] { c.v1, c.v2, c.v3 }, new[] { c.s1.transform.position, c.s2.transform.position, c.s3.transform.position });
		Assert.True(c.s2.GetComponent<BoxCollider>().enabled);
		Assert.False(c.s1.GetComponent<BoxCollider>().enabled || c.s3.GetComponent<BoxCollider>().enabled);
		Assert.True(Shown("buy") && !Shown("go"));
		Run("swipe right", "wait 1");
		Assert.Equal(1, c.lev);
		Assert.Equal(new[] { c.v2, c.v3, c.v1 }, new[] { c.s1.transform.position, c.s2.transform.position, c.s3.transform.position });
		Assert.True(Shown("go") && !Shown("buy"));
	}

	[Fact]
	public void ASwipeDuringTheMoveIsIgnored()
	{
		CONTROLLAPS c = Get<CONTROLLAPS>();
		// The second swipe comes 3 frames into the 25-frame move, so lev steps only once.
		Run("swipe left", "swipe left", "wait 1");
		Assert.Equal(2, c.lev);
		Assert.Equal(c.v2, c.s2.transform.position);
	}

	[Theory]
	[InlineData("right", 2, 3)]
	[InlineData("left", 3, 2)]
	public void ABoughtTrackReachedFromALockedOneShowsGo(string swipe, int bought, int locked)
	{
		// Right steps from track 1 to 3 and left from 1 to 2, so in each case the first swipe
		// lands on the locked track and the second on the bought one.
		Prefs("LapSelect", "level" + bought, 1);
		Assert.True(!Shown("lock" + bought) && Shown("lock" + locked));
		Run("swipe " + swipe, "wait 1");
		Assert.True(Shown("buy") && !Shown("go"));
		Run("swipe " + swipe, "wait 1");
		Assert.True(Shown("go") && !Shown("buy"));
	}

	[Fact]
	public void BuyingATrackTakesItsPriceOnlyWhenTheCoinsSuffice()
	{
		// Track 2 costs 200 of the 600 coins; track 3 costs more than the 400 left, so the second
		// buy changes nothing.
		Prefs("LapSelect", "TotalCoins", 600);
		Run("swipe left", "wait 1", "tap buy");
		Assert.Equal(400, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Assert.Equal(" 400", Text("coins"));
		Assert.True(Shown("go") && !Shown("buy") && !Shown("lock2"));
		Run("swipe left", "wait 1", "tap buy");
		Assert.Equal(400, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("level3"));
		Assert.True(Shown("buy") && Shown("lock3"));
	}

	[Fact]
	public void ModeButtonsSetTheRaceSettings()
	{
		CONTROLLAPS c = Get<CONTROLLAPS>();
		IRDSLevelLoadVariables v = Get<IRDSLevelLoadVariables>();
		// The defaults before any tap: normal mode with 3 AI cars, 2 laps and no clock.
		Assert.Equal(("Player", IRDSManager.RaceModes.Normal, 3, 2, false, 1), (v.playerName, v.raceModes, v.numberOfAiCars, v.laps, timer.timerc, EndingScene.racemode));
		Run("tap s");
		Assert.Equal((IRDSManager.RaceModes.Alone, 3, 2, false, 2), (v.raceModes, v.numberOfAiCars, v.laps, timer.timerc, EndingScene.racemode));
		Assert.Same(c.servival2, c.servival.GetComponent<SpriteRenderer>().sprite);
		Run("tap t");
		// Time mode clears the AI cars, runs a single lap and turns the clock on.
		Assert.Equal((IRDSManager.RaceModes.Normal, 0, 1, true, 3), (v.raceModes, v.numberOfAiCars, v.laps, timer.timerc, EndingScene.racemode));
		Assert.Same(c.timeinterval2, c.timeinterval.GetComponent<SpriteRenderer>().sprite);
		Run("tap n");
		Assert.Equal((IRDSManager.RaceModes.Normal, 3, 2, false, 1), (v.raceModes, v.numberOfAiCars, v.laps, timer.timerc, EndingScene.racemode));
		Assert.Same(c.normal2, c.normal.GetComponent<SpriteRenderer>().sprite);
		// Tapping another mode puts the time-mode button back on its first sprite.
		Assert.Same(c.timeinterval1, c.timeinterval.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void GoOpensCarSelectWhoseBackReturnsAndBackOrEscapeOpensMenu()
	{
		Run("tap go");
		Assert.Equal("CarSelect", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("lap"));
		Run("tap back");
		Assert.Equal("LapSelect", Application.loadedLevelName);
		Run("tap back");
		Assert.Equal("menu", Application.loadedLevelName);
		Run("load LapSelect", "key Escape");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RightSinksSwapsAndRaisesTheCar()
	{
		Run("tap go");
		LevelCar l = Get<LevelCar>();
		float y = l.basee.transform.position.y;
		Run("tap right");
		Assert.False(l.left.GetComponent<BoxCollider>().enabled || l.right.GetComponent<BoxCollider>().enabled);
		// wait 2.6 is 129 + 2 = 131 frames, about 2.62 s; after the first, the swap is done and
		// the base has sunk over 4 units, and after the second the car is back up and the arrows
		// work again.
		Run("wait 2.6");
		Assert.True(Shown("car2") && !Shown("car1") && Shown("Price2") && !Shown("Price1"));
		Assert.Equal("player2", Get<IRDSLevelLoadVariables>().selectedCar);
		Assert.True(l.basee.transform.position.y < y - 4);
		Run("wait 2.6");
		Assert.True(l.left.GetComponent<BoxCollider>().enabled && l.right.GetComponent<BoxCollider>().enabled);
		Assert.Equal(y, l.car2.transform.position.y, 0.1f);
	}

	[Theory]
	[InlineData("right", 2, 3, 1)]
	[InlineData("left", 3, 2, 1)]
	public void ArrowsStepThroughTheCarsInOrder(string arrow, params int[] cars)
	{
		Run("load CarSelect");
		foreach (int car in cars)
		{
			// wait 6 is 299 + 2 = 301 frames, longer than both halves of the sink-and-raise move,
			// so each arrow finishes before the next.
			Run("tap " + arrow, "wait 6");
			Assert.Equal(car, Get<LevelCar>().carcheck);
			Assert.Equal("player" + car, Get<IRDSLevelLoadVariables>().selectedCar);
		}
	}

	[Theory]
	[InlineData("right", 3, 2)]
	[InlineData("left", 2, 3)]
	public void ABoughtCarReachedFromALockedOneShowsGo(string arrow, int bought, int locked)
	{
		Prefs("CarSelect", "car" + bought, 1);
		Run("tap " + arrow, "wait 6");
		// As with tracks, the first arrow lands on the locked car and the second on the bought
		// one.
		Assert.True(Shown("buy") && !Shown("go") && Shown("lock" + locked));
		Run("tap " + arrow, "wait 6");
		Assert.True(Shown("go") && !Shown("buy") && !Shown("lock" + bought));
	}

	[Fact]
	public void BuyingACarTakes200OnlyWhenTheCoinsSuffice()
	{
		// Car 2 costs 200 of the 300 coins, and car 3 costs more than the 100 left.
		Prefs("CarSelect", "TotalCoins", 300);
		Run("tap right", "wait 6", "tap buy");
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		Assert.True(Shown("go") && !Shown("buy") && !Shown("lock2"));
		Run("tap right", "wait 6", "tap buy");
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Assert.True(Shown("buy") && Shown("lock3"));
	}

	[Theory]
	[InlineData(1, "final")]
	[InlineData(2, "nightfinal")]
	public void GoRequestsAnAdAndLoadsTheRaceOfTheLap(int lap, string level)
	{
		Prefs("CarSelect", "lap", lap);
		// The AdController stub prints "ad " and its section id, so this checks that an ad was
		// requested.
		Assert.Contains("ad YOUR_AD_SECTION_ID", Output("tap go"));
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, "tap back", "pathselect")]
	[InlineData(2, "key Escape", "LapSelect")]
	public void LeavingCarSelectGoesWhereBackSays(int back, string command, string level)
	{
		Run("load CarSelect");
		// Set after the load and before the command, since CarSelect reads this static when
		// leaving: 1 goes to pathselect, 2 to LapSelect.
		LevelCar.back = back;
		Assert.Contains("ad YOUR_AD_SECTION_ID", Output(command));
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void TheClockRunsInTimeModeAndPauseFreezesIt()
	{
		// Time mode, then go on LapSelect and go on CarSelect, which loads final for lap 1.
		Run("tap t", "tap go", "tap go");
		GameObject load = GameObject.FindWithTag("load");
		Assert.False(Shown("time"));
		Assert.NotNull(load.GetComponent<EndRaceForceStop>());
		Run("tap to", "wait 80");
		Assert.False(Shown("to"));
		// With timer.time starting at -4, 80 seconds of play bring it to 76, shown as 01:16.
		Assert.Equal("01:16", Text("time"));
		Run("tap pause", "wait 5");
		Assert.True(Shown("pausepanel"));
		// timeScale 0 makes Time.deltaTime 0, so the 5-second wait leaves the clock unchanged.
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.Equal("01:16", Text("time"));
		Assert.Contains("ad YOUR_AD_SECTION_ID_1", Output("tap continue"));
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
		Assert.Contains("ad YOUR_AD_SECTION_ID_2", Output("tap restart"));
		Assert.Equal((-4f, "final"), (timer.time, Application.loadedLevelName));
		Assert.True(Shown("to"));
		// Set to a running value so the check shows that exit also puts it back to -4.
		timer.time = 10;
		Run("tap exit");
		Assert.Equal((-4f, "menu"), (timer.time, Application.loadedLevelName));
	}

	[Fact]
	public void TheClockStaysHiddenOutsideTimeMode()
	{
		Run("tap go", "tap go", "tap to", "wait 10");
		Assert.False(Shown("time") || Shown("to"));
	}

	[Fact]
	public void TriggersCountThePosition()
	{
		CheckPosition.position = 5;
		// Loading final builds the car, and trigger s1 then sets the position from 5 to 0.
		Run("load final", "trigger s1");
		Assert.Equal(0, CheckPosition.position);
		// Each trigger s2 adds one, and the second prints ok 2.
		Assert.Contains("ok 2", Output("trigger s2", "trigger s2"));
		Assert.Equal(2, CheckPosition.position);
	}

	[Fact]
	public void TheResultOfANormalRaceGivesItsReward()
	{
		Prefs("LapSelect", "TotalCoins", 100);
		// After s1 and s2 the position is 1, so the normal race gives rank 1 and 2000 coins on top
		// of the 100 saved.
		Run("tap go", "tap go", "trigger s1", "trigger s2", "finish");
		Assert.Null(GameObject.FindWithTag("load").GetComponent<EndRaceForceStop>());
		Assert.Equal((" 1", " 2", " 2000"), (Text("RankText"), Text("LapText"), Text("RewardText")));
		Assert.True(Shown("Goldenstar"));
		Assert.Equal(2100, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Theory]
	[InlineData(1, 1, 2, 0, 0f, " 2", 1000, "Silverstar")]
	[InlineData(1, 1, 3, 0, 0f, " 3", 500, "Brownsstar")]
	[InlineData(1, 1, 4, 0, 0f, " 4", 0, null)]
	[InlineData(2, 1, 0, 4, 0f, " 1", 2000, "Goldenstar")]
	[InlineData(2, 1, 0, 0, 0f, " 5", 0, null)]
	[InlineData(3, 1, 0, 0, 44.9f, " 1", 2000, "Goldenstar")]
	[InlineData(3, 1, 0, 0, 54.9f, " 2", 1000, "Silverstar")]
	[InlineData(3, 1, 0, 0, 59.9f, " 3", 500, "Brownsstar")]
	[InlineData(3, 1, 0, 0, 60f, " 0", 0, null)]
	[InlineData(3, 2, 0, 0, 144.9f, " 1", 2000, "Goldenstar")]
	[InlineData(3, 2, 0, 0, 199.9f, " 2", 1000, "Silverstar")]
	[InlineData(3, 2, 0, 0, 299.9f, " 3", 500, "Brownsstar")]
	public void EachModeGradesByItsOwnMeasure(int racemode, int lap, int position, int counter, float time, string rank, int reward, string star)
	{
		// Normal mode ranks by CheckPosition.position, mode 2 by EndingScene.counter (4 gives rank
		// 1, 0 gives rank 5), and time mode by timer.time with limits that grow with the lap, such
		// as 44.9 s for rank 1 on lap 1 and 144.9 s on lap 2; rewards are 2000, 1000, 500 or 0.
		EndingScene.racemode = racemode;
		CheckPosition.position = position;
		EndingScene.counter = counter;
		timer.time = time;
		Prefs("ending", "lap", lap);
		// TotalCoins starts at 0 after the reset, so it equals the reward.
		Assert.Equal((rank, " " + reward, reward), (Text("RankText"), Text("RewardText"), PlayerPrefs.GetInt("TotalCoins")));
		foreach (string s in new[] { "Goldenstar", "Silverstar", "Brownsstar" }) Assert.Equal(s == star, Shown(s));
		Assert.Equal(0, EndingScene.counter);
		if (racemode == 3) Assert.Equal(" 1", Text("LapText"));
	}

	[Fact]
	public void TheResultButtonsRestartContinueRateAndExit()
	{
		Run("tap go", "tap go", "trigger s1", "trigger s2", "finish");
		ChampionShipSystem.end = true;
		timer.time = 30;
		Assert.Contains("ad YOUR_AD_SECTION_ID", Output("tap restart"));
		// Restart clears ChampionShipSystem.end, resets the clock and reloads the race of the
		// saved lap: final for lap 1, nightfinal for lap 2.
		Assert.Equal((false, -4f, "final"), (ChampionShipSystem.end, timer.time, Application.loadedLevelName));
		PlayerPrefs.SetInt("lap", 2);
		Run("finish", "tap restart");
		Assert.Equal("nightfinal", Application.loadedLevelName);
		timer.time = 30;
		Run("finish");
		Assert.Contains("ad YOUR_AD_SECTION_ID", Output("tap continue"));
		// Continue goes to LapSelect unless LevelCar.back is 1, which sends it to pathselect.
		Assert.Equal((-4f, "LapSelect"), (timer.time, Application.loadedLevelName));
		LevelCar.back = 1;
		Run("finish", "tap continue");
		Assert.Equal("pathselect", Application.loadedLevelName);
		Run("finish");
		// Rate goes through Application.OpenURL, which the stub prints.
		Assert.Contains("open market://details?id=com.example.racinggame", Output("tap rate"));
		Run("tap exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheLoadObjectSurvivesAndFollowsTheCamera()
	{
		GameObject load = GameObject.FindWithTag("load");
		Run("load menu");
		// Loading menu again builds a fresh load object, yet only the first one remains.
		Assert.Single(GameObject.FindObjectsOfType(typeof(IRDSLevelLoadVariables)));
		Assert.Same(load, GameObject.FindWithTag("load"));
		// The load object sits at the camera's position: z -10 in menu, then z -20 in final, where
		// the ui camera is placed.
		Assert.Equal(new Vector3(0, 0, -10), load.transform.position);
		Run("load final");
		Assert.Equal(new Vector3(0, 0, -20), load.transform.position);
	}
}
