/*
 * Plays level 1 through the Play helpers and checks the HUD, steering and speed, both gun kinds
 * and the speeder, damage and armour, pickups and timers, and the two ways a run ends. Most tests
 * call Calm first so that no spawned enemy changes health, ammunition or position during the
 * asserts. To moves the car and camera together, so wave, timer and end-line positions are reached
 * without driving there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	[Fact]
	public void HudShowsCountdownStateAndWaveBanners()
	{
		Garage();
		Click("Guns", "gun1_low", "Other", "buy_bullets");
		Enter();
		Run(0.1f);
		// Just after entering, the countdown shows 3 and the money label shows the 150$ the garage
		// left.
		Assert.True(Drawn("3") && Drawn("98") && Drawn("150$"));
		Assert.Equal(2, Host.Gui.Count(c => c.text == "100"));
		Run(2.5f);
		To(1245);
		Run(0.3f);
		Assert.Contains(Host.Gui, c => c.text == "Wave-2" && c.color == Color.green);
		Assert.Contains(Host.Gui, c => c.kind == "slider" && float.Parse(c.text) > 1245);
	}

	[Fact]
	public void AxesSteerTiltAndSpeedTheCarInsideTheCameraWindow()
	{
		Pcar p = Level();
		Calm();
		Host.SetAxis("Horizontal", 1);
		Run(0.2f);
		Assert.True(p.body.eulerAngles.z > 5 && p.transform.position.x > 0);
		Assert.Equal(1, Camera.main.transform.eulerAngles.y, 1);
		Run(2);
		// Full right steer holds the car at x 13, its limit on that side.
		Assert.Equal(13, p.transform.position.x);
		Host.SetAxis("Vertical", 1);
		Run(2);
		float window = p.transform.position.z - Camera.main.transform.position.z;
		// Full throttle keeps the car 25 ahead of the camera with the engine pitch at 3; full
		// reverse closes the gap to 10 and lights both brake lights.
		Assert.Equal(25, window, 1);
		Assert.Equal(3, p.audio.pitch, 1);
		Quaternion wheel = p.wheels[0].rotation;
		Run(0.1f);
		Assert.NotEqual(wheel, p.wheels[0].rotation);
		Assert.False(p.light[0].enabled);
		Host.SetAxis("Vertical", -1);
		Run(2);
		Assert.True(p.light[0].enabled && p.light[1].enabled);
		Assert.Equal(10, p.transform.position.z - Camera.main.transform.position.z, 1);
	}

	[Fact]
	public void GunFiresFromBothBarrelsWithShellsUntilBulletsRunOut()
	{
		Pcar p = Level("Guns", "gun1_low", "Other", "buy_bullets");
		Calm();
		Host.Hold("mouse0");
		Assert.True(Until(() => Count("bomb1_1") == 2, 1));
		// Each volley puts one shot at each barrel and uses two bullets, taking 100 down to 98.
		Assert.Equal(98, Menu.bullets);
		Run(1);
		var shots = GameObject.FindGameObjectsWithTag("bomb1_1");
		Assert.True(shots.Length >= 2);
		Assert.Equal(2, shots.Select(s => s.transform.position.x).Distinct().Count());
		Assert.NotNull(Find("shell(Clone)"));
		Assert.True(Menu.bullets < 100);
		Menu.bullets = 0;
		Run(2);
		Assert.Equal(0, Count("bomb1_1"));
	}

	[Fact]
	public void RoketGunsFireOneAndGunThreeFiresFourWhenItHasThem()
	{
		Level();
		Calm();
		(Menu.current_gun2, Menu.rokets) = (1, 20);
		Run(0.1f);
		Host.Hold("mouse1");
		Run(0.1f);
		Assert.Equal((1, 19), (Count("bomb2_1"), Menu.rokets));
		Host.Release("mouse1");
		(Menu.current_gun2, Menu.rokets) = (3, 3);
		Run(1.5f);
		Host.Hold("mouse1");
		Run(0.1f);
		// Gun three fires only when it has at least four rokets, and then fires all four at once.
		Assert.Equal((0, 3), (Count("bomb2_1"), Menu.rokets));
		Menu.rokets = 4;
		Run(0.1f);
		Assert.Equal((4, 0), (Count("bomb2_1"), Menu.rokets));
	}

	[Fact]
	public void SpeederFiresFasterWhileItLastsAndDrains()
	{
		Pcar p = Level();
		(Menu.current_gun1, Menu.bullets, Menu.speeder) = (1, 100, 50);
		Run(0.1f);
		Host.Press("space");
		Run(1);
		// While on, the speeder doubles shot_speed from 5 to 10 and drains; a second space turns
		// it off.
		Assert.Equal(10, p.shot_speed);
		Assert.True(Menu.speeder < 50);
		Host.Press("space");
		Run(0.1f);
		Assert.Equal(5, p.shot_speed);
	}

	[Fact]
	public void EnemyCarsAndShellsCostHealthWithTheRedOverlay()
	{
		Pcar p = Level();
		Calm();
		Spawn(Prefab(0, 0), 0, 10, Quaternion.Euler(-90, 180, 0));
		Run(0.5f);
		// A rammed enemy car costs 10 to 20 health and shows the health overlay.
		Assert.InRange(p.health, 80, 90);
		Assert.True(p.healthGUI.enabled && p.healthGUI.color.a > 0);
		float health = p.health;
		Spawn(Prefab(1, 0).GetComponent<enemy_car1>().bomb_shot, 0, 10, Quaternion.Euler(0, 180, 0));
		Run(0.2f);
		Assert.InRange(health - p.health, 2, 4);
	}

	[Fact]
	public void ArmourTakesTheHitsUntilItIsGone()
	{
		Garage();
		Menu.current_armor = 1;
		Enter();
		Run(2.5f);
		Pcar p = Player;
		Calm();
		int hits = 0;
		// Each pass rams one enemy car and stops at the first loss of health, so hits includes the
		// hit that broke through.
		for (; hits < 20 && p.health == 100; hits++)
		{
			Spawn(Prefab(0, 0), 0, 10, Quaternion.Euler(-90, 180, 0));
			Run(0.5f);
		}
		// 100 armour at 15 to 19 a hit lasts six or seven hits.
		Assert.InRange(hits, 7, 8);
		Assert.True(Drawn("icon_armor1") && Drawn("0"));
	}

	[Fact]
	public void PickupsGiveWhatTheirTagsSayAndTimersAddTimeOnce()
	{
		Pcar p = Level();
		Calm();
		p.health = 50;
		GameObject[] coins = Prefab(0, 0).GetComponent<enemy_car1>().coin;
		foreach (GameObject c in coins) Spawn(c, 0, 0, Quaternion.identity);
		Run(0.1f);
		// Together the enemy's coin prefabs give 35 money, 50 bullets, 10 rokets, 25 speeder and
		// 10 to 19 health, and each one is destroyed when taken.
		Assert.Equal((785, 50, 10, 25f), (Menu.money, Menu.bullets, Menu.rokets, Menu.speeder));
		Assert.InRange(p.health, 60, 69);
		Assert.Empty(new[] { "coin", "coin2", "bullets", "rokets", "speeder", "armor", "utility" }.SelectMany(GameObject.FindGameObjectsWithTag));
		To(1490);
		float time = p.game_time;
		Run(0.3f);
		// The timer at z 1500 adds 4 to 20 seconds and turns green; passing it again adds nothing,
		// so the clock only falls.
		Assert.InRange(p.game_time - time, 4, 20);
		Assert.Equal(Color.green, GameObject.FindGameObjectsWithTag("timer").Single(t => t.transform.position.z == 1500).renderer.material.color);
		time = p.game_time;
		To(1490);
		Run(0.3f);
		Assert.True(p.game_time < time);
	}

	[Fact]
	public void OutOfTimeTheCarExplodesVanishesAndTheGameIsOver()
	{
		Pcar p = Level();
		Calm();
		p.game_time = 0.5f;
		Run(0.6f);
		Assert.Equal(0, p.health);
		// Once time runs out, health drops to zero and the car coasts to a stop, explodes and
		// hides its hull and wheels; Game Over comes a few seconds later.
		Assert.True(Until(() => p.speed == 0));
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.Null(Find("hull"));
		Assert.False(p.wheels[0].GetComponent<MeshRenderer>().enabled);
		Assert.False(Drawn("Game Over"));
		Run(3);
		Assert.True(Drawn("Game Over"));
	}

	[Fact]
	public void PastTheEndLineTheCameraStopsTheNextLevelOpensAndTheGameIsOver()
	{
		Level();
		Calm();
		To(4840);
		Run(1);
		float z = Camera.main.transform.position.z;
		Run(1);
		// Past the end line the camera stops moving; a few seconds later level 2 is opened and
		// Game Over shows.
		Assert.Equal(z, Camera.main.transform.position.z, 0);
		Run(3);
		Assert.Equal(2, Menu.currentGameLevel);
		Assert.True(Drawn("Game Over"));
	}
}
