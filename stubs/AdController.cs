// Stand-in for the ad SDK: shows no ad, and prints the section id of the ad it would show.
using System;

public class AdController
{
	public const int TYPE_DISPLAY = 1;
	static string sectionId;

	public static void initAdWithSectionId(string id, int type)
	{
		sectionId = id;
	}

	public static void loadAd()
	{
		Console.WriteLine("ad " + sectionId);
	}
}
