// The start: fills PlayerPrefs from an optional file of KEY=VALUE lines, opens the train-selection
// scene and reads one command a line: "wait SECONDS" runs the clock, "scene NAME" loads a scene,
// any other word is a click on the button of that name ("fconnect" is the share button). After
// each line it prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			foreach (string line in File.ReadAllLines (args[0]))
			{
				string[] keyAndValue = line.Split ('=', 2);
				if (keyAndValue.Length < 2)
					continue;
				if (int.TryParse (keyAndValue[1], out int number))
					PlayerPrefs.SetInt (keyAndValue[0].Trim (), number);
				else
					PlayerPrefs.SetString (keyAndValue[0].Trim (), keyAndValue[1]);
			}
		}
		Host.Boot ();
		Engine.Advance (0);
		Console.WriteLine (Host.Status ());
		string command;
		while ((command = Console.ReadLine ()) != null)
		{
			string[] words = command.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "wait")
			{
				if (words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					Engine.Advance (seconds);
				else
					Console.WriteLine ("wait SECONDS");
			}
			else if (words[0] == "scene" && words.Length == 2)
			{
				SceneManager.LoadScene (words[1]);
				Engine.Advance (0);
			}
			else if (!Host.Click (words[0]))
				Console.WriteLine (words[0] + ": the click does not arrive");
			Console.WriteLine (Host.Status ());
		}
	}
}
