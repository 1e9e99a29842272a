/*
 * Checks enemy behaviour in a loaded level: the Creator spawners and their bands, enemy cars,
 * police, tanks, planes, tankers, trains and the player's shots. Each test loads the level with
 * Level, mostly calls Calm, and places enemies with Spawn or Instantiate and shots with Shoot. It
 * then advances time with Run, Until, To or Host.Frame and asserts on health, tags, clone names,
 * positions and Menu.enemysKill. Objects that are gone are checked with == null, which the stub
 * Object makes true once an object is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// Euler turns z, then x, then y, so this is -90 about x followed by 180 about y; most spawned
	/// enemies here use it, while trains use identity.
	/// </summary>
	static readonly Quaternion Oncoming = Quaternion.Euler(-90, 180, 0);
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
	static GameObject At(GameObject prefab, Vector3 position) => (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
	// A shot 2 behind its target, so that it meets it within its first step.
	static GameObject Shoot(GameObject shot, GameObject target) => At(shot, target.transform.position - new Vector3(0, 0, 2));

	[Fact]
	public void CreatorSpawnsFromItsCurrentBandInALane()
	{
		Level();
		GameObject[] spawned = null;
		// The lambda stores the array it finds, so the asserts check exactly the set that first
		// made the condition true.
		Assert.True(Until(() => (spawned = GameObject.FindGameObjectsWithTag("enemy_car1")).Length > 0));
		Assert.All(spawned, e => Assert.Contains(e.name, new[] { "enemy_car(Clone)", "police(Clone)" }));
		// Every spawned x must lie within 0.5 of one of five lanes spaced 4 apart, from -8 to 8.
		Assert.All(spawned, e => Assert.Contains(new[] { -8f, -4f, 0f, 4f, 8f }, x => Mathf.Abs(x - e.transform.position.x) < 0.5f));
	}

	[Fact]
	public void CreatorSwitchesBandsByZSpawnsATrainOnceStandsTanksAndFollowsThePlayerWithPlanes()
	{
		Pcar p = Level();
		var c = Find("Creator").GetComponent<Creator>();
		To(1300);
		Assert.True(Until(() => GameObject.FindGameObjectsWithTag("enemy_car1").Any(e => e.name == "enemy_tank1(Clone)")));
		Assert.Equal(1, c.current);
		GameObject tank = GameObject.FindGameObjectsWithTag("enemy_car1").First(e => e.name == "enemy_tank1(Clone)");
		// Comparing the printed strings hides float noise: "0.##" keeps two decimals, so 179.999
		// prints as 180.
		Assert.Equal(new Vector3(0, 180, 0).ToString(), tank.transform.eulerAngles.ToString());
		To(2450);
		var trains = new System.Collections.Generic.HashSet<GameObject>();
		// 200 frames are stepped one at a time, and the HashSet keeps distinct train objects by
		// reference, so a second train, even one spawned after the first has gone, makes the count
		// 2.
		for (int i = 0; i < 200; i++, Host.Frame())
			if (Find("enemy_train(Clone)") is GameObject t) trains.Add(t);
		Assert.Equal((2, 1), (c.current, trains.Count));
		Host.SetAxis("Horizontal", -1);
		Run(1);
		Host.SetAxis("Horizontal", 0);
		Run(1);
		// After one second of steering left and one with the axis at 0, Creator2's x must equal
		// the player's to two decimal places, and the player must be left of -5.
		Assert.Equal(p.transform.position.x, Find("Creator2").transform.position.x, 2);
		Assert.True(p.transform.position.x < -5);
		To(4900);
		Run(0.5f);
		// Past z 4900, Creator2 must be back on band 0, and no log line may mention an exception.
		Assert.Equal(0, Find("Creator2").GetComponent<Creator>().current);
		Assert.DoesNotContain(Host.log, l => l.Contains("Exception"));
	}

	[Fact]
	public void EnemyCarHonksShowsItsBarLosesHealthDiesWithLootAndGoesBehindTheCamera()
	{
		Pcar p = Level();
		Calm();
		Run(38.1f); // past 40 s of level time
		// Two cars face the player 12 ahead: one in the middle lane, one in the right lane at x 8.
		GameObject ahead = Spawn(Prefab(0, 0), 0, 12, Oncoming), side = Spawn(Prefab(0, 0), 8, 12, Oncoming);
		Run(0.06f);
		Assert.NotNull(Find("horn(Clone)"));
		Assert.Contains(Host.Gui, c => c.text == "enemy_car");
		Shoot(p.guns1_bomb[0], side);
		// The middle car is never shot, yet it must be gone within 0.5 s and leave at least three
		// coin2 objects behind.
		Assert.True(Until(() => ahead == null, 0.5f));
		Assert.True(Count("coin2") >= 3);
		Run(0.5f);
		// One guns1_bomb[0] shot leaves the side car at 70 health, and it does not die from it.
		Assert.Equal(70, side.GetComponent<enemy_car1>().health);
		Assert.Equal(1, Menu.enemysKill);
		Run(2);
		// The side car is gone two seconds later, yet the kill count stays at 1, so leaving the
		// scene this way is not a kill.
		Assert.True(side == null);
		Assert.Equal(1, Menu.enemysKill);
		Time.timeScale = 3; // a slow frame: three physics steps in one frame
		Shoot(p.guns1_bomb[4], Spawn(Prefab(0, 0), -8, 40, Oncoming));
		Run(0.1f);
		// A count above 2 would mean the rocket's kill was counted more than once across the three
		// physics steps of that frame.
		Assert.Equal(2, Menu.enemysKill);
	}

	[Fact]
	public void EachShotTagCostsItsOwnDamageAndACarAheadMakesOneSwerve()
	{
		Pcar p = Level();
		Calm();
		GameObject shell = Prefab(1, 0).GetComponent<enemy_car1>().bomb_shot;
		var shots = new[] { p.guns1_bomb[1], p.guns1_bomb[2], p.guns1_bomb[3], shell };
		// The four cars stand at x -8, -4, 0 and 4, from -8 + 4 * i, so each takes only its own
		// shot.
		var cars = shots.Select((s, i) => Spawn(Prefab(0, 0), -8 + 4 * i, 60, Oncoming).GetComponent<enemy_car1>()).ToArray();
		Run(0.02f);
		for (int i = 0; i < shots.Length; i++) Shoot(shots[i], cars[i].gameObject);
		Run(0.04f);
		// Expected health per shot, in order: guns1_bomb[1] leaves 40, [2] leaves 10, [3] leaves
		// 49 and the tank's shell leaves 70.
		Assert.Equal(new[] { 40f, 10f, 49f, 70f }, cars.Select(c => c.health));
		// A car ahead and a little to one side makes the one behind it swerve the other way.
		GameObject left = Spawn(Prefab(0, 0), -8, 80, Oncoming), right = Spawn(Prefab(0, 0), 4, 80, Oncoming);
		// Each trailing car is 6 nearer in z and 0.5 toward the middle, so the car at -8 must move
		// further left and the one at 4 further right.
		Spawn(Prefab(0, 0), -7.5f, 74, Oncoming);
		Spawn(Prefab(0, 0), 3.5f, 74, Oncoming);
		Run(0.3f);
		Assert.True(left.transform.position.x < -8 && right.transform.position.x > 4);
	}

	[Fact]
	public void PoliceFlashesChasesThePlayerAndItsSirenFadesBehindTheCamera()
	{
		Level();
		Calm();
		GameObject police = Spawn(Prefab(0, 1), 8, 50, Oncoming);
		var e = police.GetComponent<enemy_car1>();
		Color light = e.pol_light.color;
		Run(0.1f);
		Assert.NotEqual(light, e.pol_light.color);
		// Within 0.1 s the light's colour changes and the car no longer holds its spawn rotation.
		Assert.NotEqual(Oncoming, police.transform.rotation);
		// Placed 15 below and 5 behind the camera, the police siren must fall under 0.9 volume
		// within 0.5 s.
		police.transform.position = Camera.main.transform.position - new Vector3(0, 15, 5);
		Run(0.5f);
		Assert.True(e.pol_light.audio.volume < 0.9f);
	}

	[Fact]
	public void TurretAimsAtThePlayerAndFiresOnlyWithinRange()
	{
		Pcar p = Level();
		Calm();
		var tank = (GameObject)Object.Instantiate(Prefab(1, 0), p.transform.position + new Vector3(4, 0, 60), Quaternion.Euler(0, 180, 0));
		Run(0.2f);
		Assert.Equal(0, Count("ebomb1_1"));
		// No ebomb1_1 may exist in the first 0.2 s, and one must appear within the next check.
		Assert.True(Until(() => Count("ebomb1_1") > 0, 2));
		Transform shell = GameObject.FindGameObjectWithTag("ebomb1_1").transform;
		Vector3 toPlayer = p.transform.position - tank.transform.position;
		Assert.True(Vector3.Dot(shell.position - tank.transform.position, toPlayer) > 0);
		Assert.True(Vector3.Dot(shell.rotation * Vector3.forward, toPlayer) > 0);
		Run(0.5f);
		// The tank keeps 100 health, so its own shell does not hurt it.
		Assert.Equal(100, tank.GetComponent<enemy_car1>().health);
	}

	[Fact]
	public void PlaneFollowsThePlayersLaneDropsBombsThatExplodeAndGoesFarAhead()
	{
		Pcar p = Level();
		Calm();
		GameObject prefab = Find("Creator2").GetComponent<Creator>().enemy_car[0].enemy[0];
		// The plane starts in the right lane, 8 up and 10 behind the camera in z; it must move
		// left toward the player's lane within 0.5 s.
		var plane = (GameObject)Object.Instantiate(prefab, new Vector3(8, 8, Camera.main.transform.position.z - 10), Quaternion.Euler(-90, 0, 0));
		Run(0.5f);
		Assert.True(plane.transform.position.x < 8);
		Assert.True(Until(() => Find("bomb(Clone)") != null));
		// The bomb must appear, then vanish, leaving an explosion clone, and the plane must be
		// gone 3 s later.
		Assert.True(Until(() => Find("bomb(Clone)") == null));
		Assert.NotNull(Find("explosion(Clone)"));
		Run(3);
		Assert.True(plane == null);
	}

	[Fact]
	public void TankerThrowsFlashingBarrelsAndACarThatHitsItIsDamaged()
	{
		Level();
		Calm();
		// The tanker is spawned at the Creator's z, given as a distance from the player.
		GameObject tanker = Spawn(Prefab(1, 1), 8, Find("Creator").transform.position.z - Player.transform.position.z, Oncoming);
		GameObject barrel = null;
		Assert.True(Until(() => (barrel = Find("barrel(Clone)")) != null, 1));
		Run(0.04f);
		// The barrel is pure red 0.04 s after it appears, and its red changes by 0.06 s later.
		Assert.Equal((0f, 0f), (barrel.renderer.material.color.g, barrel.renderer.material.color.b));
		float red = barrel.renderer.material.color.r;
		Run(0.06f);
		Assert.NotEqual(red, barrel.renderer.material.color.r);
		// This car is placed 4.2 ahead of the tanker in the same lane; after 0.5 s it must be at
		// 40 health and the tanker gone.
		var car = Spawn(Prefab(0, 0), 8, tanker.transform.position.z - Player.transform.position.z + 4.2f, Oncoming).GetComponent<enemy_car1>();
		Run(0.5f);
		Assert.Equal(40, car.health);
		Assert.True(tanker == null);
	}

	[Fact]
	public void TrainCrossesTakesDamageExplodesAndGoesAsTheCameraPasses()
	{
		Pcar p = Level();
		Calm();
		GameObject train = Spawn(Prefab(2, 0), 8, 40, Quaternion.identity), other = Spawn(Prefab(2, 0), 8, 30, Quaternion.identity);
		Run(0.1f);
		// With identity rotation the train must move from x 8 toward smaller x within 0.1 s.
		Assert.True(train.transform.position.x < 8);
		Shoot(p.guns1_bomb[0], train);
		Run(0.04f);
		Assert.Equal(70, train.GetComponent<enemy_train>().health);
		Shoot(p.guns1_bomb[4], train);
		Run(0.04f);
		// guns1_bomb[0] leaves the train at 70 and a following [4] destroys it, leaving an
		// explosion clone.
		Assert.True(train == null);
		Assert.NotNull(Find("explosion(Clone)"));
		Run(1);
		// The second train, 10 nearer and never shot, must be gone one second later.
		Assert.True(other == null);
	}

	[Fact]
	public void ShotsFlyTumbleLeaveAHitAndFellowRoketsTurnToACarButNotATanker()
	{
		Pcar p = Level();
		Calm();
		GameObject bullet = At(p.guns1_bomb[0], p.transform.position + new Vector3(-12, 0, 5));
		bullet.GetComponent<guns1_bomb>().lerp_rotate = true;
		float z = bullet.transform.position.z;
		Run(0.1f);
		Assert.True(bullet.transform.position.z > z + 5);
		Assert.NotEqual(Quaternion.identity, bullet.transform.rotation);
		GameObject target = Spawn(Prefab(0, 0), -8, 40, Oncoming);
		Shoot(p.guns1_bomb[0], target);
		Run(0.02f);
		Vector3 struck = target.transform.position;
		Run(0.02f);
		// The explosion must appear within 2.5 of where the target stood after the first 0.02 s
		// step.
		Assert.True(Vector3.Distance(Find("explosion(Clone)").transform.position, struck) < 2.5f);
		Object.Destroy(target);
		Spawn(Prefab(1, 1), -4, 40, Oncoming);
		GameObject roket = At(p.guns1_bomb[4], p.transform.position + new Vector3(0, 0, 5));
		Run(0.2f);
		// With only a tanker ahead, a fresh rocket keeps identity rotation after 0.2 s, so it does
		// not turn toward tankers.
		Assert.Equal(Quaternion.identity, roket.transform.rotation);
		Spawn(Prefab(0, 0), 4, 40, Oncoming);
		roket = At(p.guns1_bomb[4], p.transform.position + new Vector3(0, 0, 5));
		Run(0.2f);
		// With a car at x 4, the rocket turns right: eulerAngles.y, kept between 0 and 360, must
		// lie between 0.01 and 10.
		Assert.InRange(roket.transform.eulerAngles.y, 0.01f, 10);
	}
}
