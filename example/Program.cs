// The start: plays the levels on the engine's stand-in from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string usage = "commands: run SECONDS | click TEXT | press KEY | hold KEY | release KEY | axis NAME VALUE | slide N VALUE | show | quit";

	/// <summary>
	/// Parses with the invariant culture, so 0.5 reads the same on any locale and a comma is never
	/// taken as the decimal point.
	/// </summary>
	static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	public static void Main()
	{
		Host.Reset();
		Levels.Register();
		Host.Start();
		Console.WriteLine(usage);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// Splits at the first space only: "axis Mouse X 0.5" gives the command axis and arg
			// "Mouse X 0.5", which the lines below cut into the name Mouse X and the value 0.5.
			string[] word = line.Trim().Split(' ', 2);
			string arg = word.Length > 1 ? word[1].Trim() : "";
			// NAME VALUE: the last word is the value, the rest the name ("Mouse X").
			int cut = arg.LastIndexOf(' ');
			string name = cut > 0 ? arg.Substring(0, cut).TrimEnd() : "";
			float value = 0;
			bool named = cut > 0 && Number(arg.Substring(cut + 1), out value);
			switch (word[0])
			{
				case "": break;
				// A negative or unreadable time, like any command whose guard fails, falls to
				// default and prints the usage.
				case "run" when Number(arg, out float seconds) && seconds >= 0: Host.Run(seconds); break;
				case "click" when arg != "": Host.Click(arg); break;
				case "press" when arg != "": Host.Press(arg); break;
				case "hold" when arg != "": Host.Hold(arg); break;
				case "release" when arg != "": Host.Release(arg); break;
				case "axis" when named: Host.SetAxis(name, value); break;
				// Slider numbers start at 1, so an N of 0 or below also prints the usage.
				case "slide" when named && int.TryParse(name, out int n) && n > 0: Host.Slide(n, value); break;
				case "show": Console.Write(Host.Show()); break;
				case "quit": return;
				default: Console.WriteLine(usage); break;
			}
		}
	}
}
