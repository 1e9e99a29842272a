// Plays the levels of example/ on the stand-in, from a fresh state each test, with PlayerPrefs in a temporary file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		Host.output = TextWriter.Null;
		Host.Reset(prefs);
		Host.Seed(1);
		Levels.Register();
	}

	public void Dispose() => File.Delete(prefs);

	protected static void Run(float seconds) => Host.Run(seconds);

	// Each click answers on the next frame; one more frame draws what it did.
	protected static void Click(params string[] texts)
	{
		foreach (string text in texts) { Host.Click(text); Host.Frame(); Host.Frame(); }
	}

	// Runs frames until done holds, for at most the given seconds; tells whether it held.
	protected static bool Until(Func<bool> done, float seconds = 10)
	{
		for (int i = 0; i < seconds / 0.02f && !done(); i++) Host.Frame();
		return done();
	}

	protected static bool Drawn(string text) => Host.Gui.Any(c => c.text == text);
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static MainMenu Menu => (Find("MainMenu") ?? Find("MainMenuActive")).GetComponent<MainMenu>();
	protected static Pcar Player => Find("PlayerCar1").GetComponent<Pcar>();
	protected static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o);

	// From the main menu: a new game, into the garage.
	protected static void Garage()
	{
		Host.Start(1);
		Run(0.1f);
		Click("NewGame", "Yes");
	}

	// A new game, the given garage clicks, then level 1 past its countdown.
	protected static Pcar Level(params string[] garage)
	{
		Garage();
		Click(garage);
		Enter();
		Run(2.5f);
		return Player;
	}

	// From the garage into level 1.
	protected static void Enter()
	{
		Click("( Next )", "level1", "( Next )");
		Assert.True(Until(() => Application.loadedLevel == 2));
	}

	// Stops the spawners and clears what they made.
	protected static void Calm()
	{
		foreach (Creator c in new[] { "Creator", "Creator2" }.Select(n => Find(n).GetComponent<Creator>())) c.enabled = false;
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("enemy_car1").Concat(GameObject.FindGameObjectsWithTag("plan"))) UnityEngine.Object.Destroy(e);
		Host.Frame();
	}

	protected static GameObject Prefab(int band, int index) => Find("Creator").GetComponent<Creator>().enemy_car[band].enemy[index];

	protected static GameObject Spawn(GameObject prefab, float x, float ahead, Quaternion rotation) =>
		(GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0.5f, Player.transform.position.z + ahead), rotation);

	// Puts the camera and the car at z.
	protected static void To(float z)
	{
		Camera.main.transform.position = new Vector3(0, 15, z - 20);
		Player.transform.position = new Vector3(0, 0.5f, z);
	}
}
