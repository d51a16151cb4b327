// Stand-in for the IRDS racing kit that the game drives: only the members the scripts use. The kit's
// cars, AI and race logic are not rebuilt; the start loads the ending scene when a race ends.
using UnityEngine;

public class IRDSLevelLoadVariables : MonoBehaviour
{
	public string playerName;
	public IRDSManager.RaceModes raceModes;
	public int numberOfAiCars;
	public int laps;
	public string selectedCar;
}

public class IRDSManager
{
	public enum RaceModes { Normal, Alone }
}

public class ChampionShipSystem
{
	public static bool end;
}

/// <summary>Empty: stopping the kit's cars at the race end needs the kit's cars.</summary>
public class EndRaceForceStop : MonoBehaviour
{
}
