// A stand-in for the engine: time, input, screen, application, saved preferences, quality and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow, levelStart;
		internal static float frameDelta;
		internal static bool inFixedStep;
		/// <summary>
		/// A constant here, while in Unity 0.02 is only the default and code may change it.
		/// </summary>
		public const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		internal static double current => inFixedStep ? fixedNow : now;
		public static float time => (float)current;
		public static float fixedTime => (float)fixedNow;
		public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
		public static float timeSinceLevelLoad => (float)(time - levelStart);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Space, Escape, P, F }

	// What is held and pressed comes from the host; a press is down for one frame.
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// An axis the host never set reads 0, where Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		/// <summary>
		/// Only Jump, on the space key, can be held; any other name gives false, where Unity throws
		/// for a button that is not set up.
		/// </summary>
		public static bool GetButton(string buttonName) => buttonName == "Jump" && held.Contains("space");
		public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(string name) => down.Contains(name);
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool showCursor = true, lockCursor, fullScreen;
	}

	public static class Application
	{
		internal static int pending = -1;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		// Both load at the end of the frame.
		public static void LoadLevel(int index) => pending = index;
		public static void LoadLevel(string name) => pending = Host.LevelIndex(name);
		public static void OpenURL(string url) => Host.Print("open URL: " + url);
		public static void Quit() => Host.quit = true;
	}

	// Kept in a file, written when a value changes; Host.Reset picks the file.
	public static class PlayerPrefs
	{
		internal static string path;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		static void Set(string key, string value)
		{
			if (values.TryGetValue(key, out string old) && old == value) return;
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}

		static string Get(string key) => values.TryGetValue(key, out string v) ? v : null;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		public static float GetFloat(string key) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
		public static string GetString(string key) => Get(key) ?? "";
	}

	public enum QualityLevel { Fastest, Simple, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Simple;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
	}

	// Gizmos draw only in the engine's editor: nothing here.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
