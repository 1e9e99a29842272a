// The start: plays the levels on the engine's stand-in from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string usage = "commands: run SECONDS | click TEXT | press KEY | hold KEY | release KEY | axis NAME VALUE | slide N VALUE | show | quit";

	public static void Main()
	{
		Host.Reset();
		Levels.Register();
		Host.Start();
		Console.WriteLine(usage);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] word = line.Trim().Split(' ', 2);
			string rest = word.Length > 1 ? word[1].Trim() : "";
			string[] pair = rest.Split(' ');
			bool ok = true;
			switch (word[0].ToLowerInvariant())
			{
				case "": break;
				case "run": ok = Number(rest, out float seconds) && seconds >= 0; if (ok) Host.Run(seconds); break;
				case "click": ok = rest != ""; if (ok) Host.Click(rest); break;
				case "press": ok = rest != ""; if (ok) Host.Press(rest); break;
				case "hold": ok = rest != ""; if (ok) Host.Hold(rest); break;
				case "release": ok = rest != ""; if (ok) Host.Release(rest); break;
				case "axis": ok = pair.Length == 2 && Number(pair[1], out float v); if (ok) Host.SetAxis(pair[0], Number(pair[1])); break;
				case "slide": ok = pair.Length == 2 && int.TryParse(pair[0], out int n) && n > 0 && Number(pair[1], out _); if (ok) Host.Slide(int.Parse(pair[0]), Number(pair[1])); break;
				case "show": Console.Write(Host.Show()); break;
				case "quit": return;
				default: ok = false; break;
			}
			if (!ok) Console.WriteLine(usage);
		}
	}

	static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	static float Number(string text) { Number(text, out float v); return v; }
}
