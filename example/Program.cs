// The start: builds menu, then LapSelect, then runs one command a line from standard input and prints
// the screen after each, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.Write(Host.Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Host.Run(line);
			Console.Write(Host.Screen());
		}
	}
}
