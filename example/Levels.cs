// The levels that the engine's scene files would hold, built from code (see ../shared/scenes.md).
// Art and sound are blank placeholders that carry a name. Assets and prefabs are made once per
// Register and outlast level loads.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every level from code and registers the builders with Host, which runs one when its level
/// loads: index 0 gets the splash, 1 the menu and garage, and 2 to 4 share Game. Each builder makes
/// objects, attaches the game's behaviours and fills their public fields with textures, skins,
/// sounds and other objects. Objects meant to be cloned, such as the garage cars, shots, pickups
/// and enemies, are taken out of the scene with Host.Prefab, and the static caches keep them so
/// later loads reuse them. Register empties those caches, and each is rebuilt on first use after
/// it.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Indexed by level number: Register gives level i the name names[i], and Host.LevelIndex maps
	/// a name back to that index.
	/// </summary>
	public static readonly string[] names = { "0Starting", "1MainMenu", "2Level1", "3Level2", "4Level3" };
	/// <summary>
	/// Row 0 is car 1 and row 1 car 2; each row holds the body, roll1 and roll2 materials in that
	/// order.
	/// </summary>
	static Material[][] carMaterials;
	/// <summary>
	/// Host.Prefab keeps these out of the scene, so a level change, which destroys only scene
	/// objects, leaves them alive for the next menu load.
	/// </summary>
	static GameObject[] garageCars;
	static Prefabs prefabs;

	class Prefabs
	{
		public GameObject explosion, enemyCar, police, tank, tanker, train, plane;
		public GameObject shell, flash1, flash2;
		public GameObject[] bullets;
	}

	public static void Register()
	{
		carMaterials = null;
		garageCars = null;
		prefabs = null;
		Host.Register(0, names[0], Starting);
		Host.Register(1, names[1], MainMenuLevel);
		for (int i = 2; i < 5; i++) Host.Register(i, names[i], Game);
	}

	/// <summary>
	/// The position is set after the parent, so it is a world position; callers that want an offset
	/// from a parent add it to the parent's position, as PlayerCar does.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static Texture2D Tex(string name) => new Texture2D(name);
	static Texture2D[] Texs(params string[] names) => names.Select(Tex).ToArray();

	static MeshRenderer Paint(GameObject go, Material material = null)
	{
		var r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = material ?? new Material(go.name);
		return r;
	}

	static AudioSource Sound(GameObject go, string clip, bool playOnAwake = false)
	{
		var s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip(clip);
		s.playOnAwake = playOnAwake;
		return s;
	}

	static Collider Box(GameObject go, float x, float y, float z, bool trigger = false)
	{
		var c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static GUITexture GuiTexture(string name, Transform parent = null)
	{
		var t = Make(name, parent).AddComponent<GUITexture>();
		t.texture = Tex(name);
		return t;
	}

	/// <summary>
	/// Built once after Register; the menu skins, garage cars and player cars all take these same
	/// Material objects rather than copies.
	/// </summary>
	static Material[][] CarMaterials() => carMaterials ??= Enumerable.Range(1, 2)
		.Select(car => new[] { "body", "roll1", "roll2" }.Select(part => new Material($"car{car}_{part}")).ToArray()).ToArray();

	// 0: the splash.
	public static void Starting()
	{
		var s = Make("Starting").AddComponent<starting>();
		s.bg = GuiTexture("bg");
		s.helathBg = GuiTexture("helathBg");
		Sound(s.helathBg.gameObject, "red_overlay");
		s.loadingBg = GuiTexture("loadingBg");
		var gif = s.loadingBg.gameObject.AddComponent<animatior>();
		gif.gifs.Add(new animatior.Gifs { frames = Texs("loading0", "loading1", "loading2", "loading3") });
	}

	// 1: the main menu and the garage.
	public static void MainMenuLevel()
	{
		// The background and the three click sounds are children of this root, so the level change
		// that destroys the root takes them along.
		var menu = Make("MainMenu");
		Sound(menu, "music");
		var mm = menu.AddComponent<MainMenu>();
		mm.bgmenu = GuiTexture("bgmenu", menu.transform);
		mm.select_car = Sound(Make("select_car", menu.transform), "select_car");
		mm.select_guns = Sound(Make("select_guns", menu.transform), "select_guns");
		mm.button_click = Sound(Make("button_click", menu.transform), "button_click");
		mm.quality1 = new[] { "Fastest", "Simple", "Fantastic" };
		mm.GarageSkin = new GUISkin("GarageSkin");
		mm.gunsSkin = new GUISkin("gunsSkin");
		mm.mainmenu_skin = new GUISkin("mainmenu_skin");
		mm.mainmenu_skin2 = new GUISkin("mainmenu_skin2");
		mm.mainmenu_skin3 = new GUISkin("mainmenu_skin3");
		mm.logoUp = Tex("logoUp");
		mm.logoDown = Tex("logoDown");
		mm.car_color_tex = Tex("car_color");
		mm.gun_tex = Texs("gun1_low", "gun1_normal", "gun1_high", "roket_low", "roket_normal", "roket_high",
			"armor_low", "armor_normal", "armor_high", "level_lock", "gun_tex10", "gun_tex11", "gun_tex12", "tab", "close",
			"buy_bullets", "buy_rokets", "buy_speeder", "level1", "level2", "level3");
		// Entry i pairs car i+1's picture and four skins with material row i, the same row
		// GarageCar(i) paints its car with.
		mm.carSkin = Enumerable.Range(0, 2).Select(i => new MainMenu.car_skin {
			pic_tex = Tex($"car{i + 1}_pic"),
			car_skin_tex = Texs($"car{i + 1}_skinA", $"car{i + 1}_skinB", $"car{i + 1}_skinC", $"car{i + 1}_skinD"),
			car_material = CarMaterials()[i] }).ToArray();
		// Built on the first menu load only; later loads hand MainMenu the same two prefabs.
		mm.cars = garageCars ??= Enumerable.Range(0, 2).Select(GarageCar).ToArray();
		var create = Make("CreateCar", null, new Vector3(-5.3f, 1.5f, -9.5f));
		Sound(create, "buy");
		// The camera sits 8 behind and 2 above CreateCar and is tilted 10 degrees down; the target
		// lies atan(2/8), about 14 degrees, below the horizontal, so it shows a little under the
		// centre.
		var cam = Make("Main Camera", null, new Vector3(-5.3f, 3.5f, -17.5f), "MainCamera");
		cam.transform.rotation = Quaternion.Euler(10, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraAround>().target = create.transform;
	}

	static GameObject GarageCar(int index)
	{
		var car = Make("PlayerCar1");
		car.AddComponent<Rigidbody>().useGravity = false;
		Sound(car, "engine");
		var v = car.AddComponent<Vcar>();
		v.menu = true;
		Material[] m = CarMaterials()[index];
		Paint(Make("body", car.transform), m[0]);
		Paint(Make("roll1", car.transform, new Vector3(0, 0, 1)), m[1]);
		Paint(Make("roll2", car.transform, new Vector3(0, 0, -1)), m[2]);
		// The car sits at the origin, so these world positions are also local ones: right wheels
		// at x +1, front wheels at z +1.3, all 0.3 below the centre.
		v.wheelFR = Make("wheelFR", car.transform, new Vector3(1, -0.3f, 1.3f)).transform;
		v.wheelFL = Make("wheelFL", car.transform, new Vector3(-1, -0.3f, 1.3f)).transform;
		v.wheelBR = Make("wheelBR", car.transform, new Vector3(1, -0.3f, -1.3f)).transform;
		v.wheelBL = Make("wheelBL", car.transform, new Vector3(-1, -0.3f, -1.3f)).transform;
		foreach (string gun in new[] { "Guns1_1", "Guns1_2", "Guns1_3", "Guns2_1", "Guns2_2", "Guns2_3" })
			Paint(Make(gun, car.transform, new Vector3(0, 0.6f, 0)));
		// Host.Prefab takes the car out of the scene before Load awakes the level, so this car
		// itself is never awoken.
		return Host.Prefab(car);
	}

	// 2, 3 and 4: the game levels.
	public static void Game()
	{
		Prefabs p = prefabs ??= GamePrefabs();
		var cam = Make("Main Camera", null, new Vector3(0, 15, -15), "MainCamera");
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		cam.AddComponent<Camera>();
		// Centred at z 2400 with a box 5000 long, the road runs from z -100 to 4900, past the last
		// Creator range end of 4845; its width of 20 spans x -10 to 10.
		var road = Make("Road", null, new Vector3(0, -0.5f, 2400));
		Paint(road);
		Box(road, 20, 0.5f, 5000);
		GUITexture health = GuiTexture("HealthGUI");
		PlayerCar("PlCar1", 0, p, health);
		PlayerCar("PlCar2", 1, p, health);
		var rain = Make("Rain", null, new Vector3(0, 30, 0));
		rain.AddComponent<Light>().intensity = 0.6f;
		Sound(rain, "thunder");
		rain.AddComponent<RainLight>();
		foreach (float z in new[] { 1500f, 3000f })
		{
			var t = Make("timer", null, new Vector3(0, 0.5f, z), "timer");
			Paint(t).material.color = Color.red;
			Sound(t, "timer");
			Box(t, 2, 1, 1, true);
			t.AddComponent<timer>();
		}
		// Parented to the camera but placed at world (0, 0.5, 55), 70 ahead of it and 14.5 below,
		// so it keeps that offset as the camera moves.
		var creator = Make("Creator", cam.transform, new Vector3(0, 0.5f, 55)).AddComponent<Creator>();
		// Five lanes 4 apart, the outer ones at x ±8, inside the road's ±10.
		creator.points = new float[] { -8, -4, 0, 4, 8 };
		// The z ranges join end to end: 0 to 1200, 1200 to 2400, 2400 to 3600 and 3600 to 4845.
		creator.enemy_car = new[] {
			new Creator.enemys { enemy = new[] { p.enemyCar, p.police }, min_z = 0, max_z = 1200, time = 1.5f },
			new Creator.enemys { enemy = new[] { p.tank, p.tanker }, min_z = 1200, max_z = 2400, time = 2 },
			new Creator.enemys { enemy = new[] { p.train }, train = true, min_z = 2400, max_z = 3600, invers_rotatex = 0, invers_rotatey = 0 },
			new Creator.enemys { enemy = new[] { p.enemyCar }, min_z = 3600, max_z = 4845, time = 1 } };
		// A second Creator, 10 behind the camera and 7 below it, with one lane at x 0 for planes
		// over the whole 0 to 4845 range.
		var planes = Make("Creator2", cam.transform, new Vector3(0, 8, -25)).AddComponent<Creator>();
		planes.points = new float[] { 0 };
		planes.enemy_car = new[] { new Creator.enemys { enemy = new[] { p.plane }, min_z = 0, max_z = 4845, time = 5, invers_rotatey = 0 } };
	}

	static void PlayerCar(string holder, int index, Prefabs p, GUITexture health)
	{
		// Each car hangs under its own holder at the origin, so its world position is (0, 0.5, 0);
		// both cars are named PlayerCar1 and tagged Player.
		var car = Make("PlayerCar1", Make(holder).transform, new Vector3(0, 0.5f, 0), "Player");
		var pc = car.AddComponent<Pcar>();
		Sound(car, "engine");
		Box(car, 1, 0.5f, 2);
		var body = Make("body", car.transform);
		Paint(Make("hull", body.transform, car.transform.position), CarMaterials()[index][0]);
		pc.body = body.transform;
		// For wheel i, x is +1 when i is even and -1 when odd, z is -1.3 for i below 2 and +1.3
		// otherwise, and 1 + i/2 picks roll1 for the front pair and roll2 for the back; wheelFR
		// thus sits at world (1, 0.3, -1.3) with roll1.
		pc.wheels = new[] { "wheelFR", "wheelFL", "wheelBR", "wheelBL" }.Select((w, i) => {
			var wheel = Make(w, car.transform, car.transform.position + new Vector3(i % 2 == 0 ? 1 : -1, -0.2f, i < 2 ? -1.3f : 1.3f));
			Paint(wheel, CarMaterials()[index][1 + i / 2]);
			return wheel.transform; }).ToArray();
		// At local z +2, the rear end, opposite the barrels.
		pc.light = new[] { -0.7f, 0.7f }.Select(x => Make("brake_light", car.transform, car.transform.position + new Vector3(x, 0.3f, 2)).AddComponent<Light>()).ToArray();
		Make("smoke", car.transform, car.transform.position);
		// Barrels sit at local z -1, in front once Pcar turns the car to face +z.
		foreach (var (gun, barrels) in new[] { ("Guns1_1", "gun1-11 gun1-12"), ("Guns1_2", "gun1-21 gun1-22"), ("Guns1_3", "gun1-31 gun1-32"),
			("Guns2_1", "guns2-1"), ("Guns2_2", "guns2-2"), ("Guns2_3", "guns2-3") })
		{
			var g = Make(gun, car.transform, car.transform.position);
			Paint(g);
			string[] b = barrels.Split(' ');
			// A one-barrel gun gets its barrel at x 0; a two-barrel gun gets the first at x +0.5
			// and the second at -0.5, both 0.3 above the car's centre and 1 along -z.
			for (int i = 0; i < b.Length; i++) Make(b[i], g.transform, car.transform.position + new Vector3(b.Length == 1 ? 0 : i == 0 ? 0.5f : -0.5f, 0.3f, -1));
		}
		pc.speed = 60;
		pc.min_max_z = new Vector2(10, 25);
		pc.healthGUI = health;
		pc.tex2d = Texs("icon_rokets", "icon_bullets", "icon_money", "icon_health", "icon_time", "icon_speeder", "icon_armor1", "icon_armor2", "icon_armor3");
		pc.line_skin = new GUISkin("line_skin");
		pc.wave_skin = new GUISkin("wave_skin");
		pc.Start_skin = new GUISkin("Start_skin");
		pc.bullet_hole = p.shell;
		pc.die_bomb = p.explosion;
		pc.hit_utility = new[] { p.flash1, p.flash2 };
		pc.guns1_bomb = p.bullets;
		// Built inactive, which Host.Awake skips, so neither car is awoken with the level.
		car.SetActive(false);
	}

	/// <summary>
	/// Adds a collider box only when x is above 0, leaving y and z unused otherwise; unlike
	/// Host.Prefab, it leaves the object in the scene.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, bool trigger = false)
	{
		var go = Make(name, null, default, tag);
		Paint(go);
		if (x > 0) Box(go, x, y, z, trigger);
		return go;
	}

	static GameObject Shot(string name, string tag, GameObject hit, float speed, bool rocket = false, bool fellow = false)
	{
		var go = Prefab(name, tag, 0.2f, 0.2f, 0.5f, true);
		if (rocket)
		{
			var r = go.AddComponent<guns2_bomb1>();
			(r.hit, r.speed, r.fellow) = (hit, speed, fellow);
		}
		else
		{
			var b = go.AddComponent<guns1_bomb>();
			(b.hit, b.speed) = (hit, speed);
		}
		return Host.Prefab(go);
	}

	static enemy_car1 Enemy(string name, float speed, GameObject explosion, Texture2D bar)
	{
		var go = Make(name, null, new Vector3(0, 0.5f, 0), "enemy_car1");
		go.transform.rotation = Quaternion.Euler(-90, 180, 0);
		Box(go, 1, 0.5f, 2);
		var e = go.AddComponent<enemy_car1>();
		(e.speed, e.playerName, e.tex, e.Detonator) = (speed, name, bar, explosion);
		e.body_color = Make("body", go.transform, go.transform.position);
		Paint(e.body_color);
		return e;
	}

	static Prefabs GamePrefabs()
	{
		var p = new Prefabs();
		var boom = Prefab("explosion");
		Sound(boom, "boom");
		boom.AddComponent<hit>().hit_clip = Enumerable.Range(1, 5).Select(i => new AudioClip("boom" + i)).ToArray();
		p.explosion = Host.Prefab(boom);
		p.shell = Prefab("shell");
		// Levels.Prefab left the shell in the scene; Host.Prefab below takes it out in place, so
		// its return value is not needed.
		p.shell.AddComponent<Rigidbody>();
		p.shell.AddComponent<bullet_hole>();
		Host.Prefab(p.shell);
		p.flash1 = Prefab("flash_health");
		p.flash1.AddComponent<destroy>();
		Host.Prefab(p.flash1);
		p.flash2 = Prefab("flash_coin");
		p.flash2.AddComponent<breck_line>();
		Host.Prefab(p.flash2);
		// Bullets 1 to 3 move at 3 and rockets at 2; only the second rocket sets fellow, and all
		// five hit with the explosion prefab.
		p.bullets = new[] { Shot("bullet1", "bomb1_1", boom, 3), Shot("bullet2", "bomb1_2", boom, 3), Shot("bullet3", "bomb1_3", boom, 3),
			Shot("roket1", "bomb2_1", boom, 2, true), Shot("roket2", "bomb2_2", boom, 2, true, true) };
		var horn = Make("horn");
		// It plays on awake, but Host.Awake skips objects outside the scene, so only clones of
		// this prefab sound.
		Sound(horn, "horn", true);
		Host.Prefab(horn);
		var bar = Tex("health_bar");
		// Seven pickups named pickup_ plus their tag, each a 1.5 cube trigger carrying both coin
		// and utility.
		GameObject[] coins = new[] { "coin", "coin2", "bullets", "rokets", "speeder", "armor", "utility" }.Select(tag => {
			var c = Prefab("pickup_" + tag, tag, 1.5f, 1.5f, 1.5f, true);
			c.AddComponent<coin>();
			c.AddComponent<utility>();
			return Host.Prefab(c); }).ToArray();

		// Cars see 2.5 ahead of them along the world's -z, the way they drive.
		enemy_car1 Car(string name)
		{
			enemy_car1 e = Enemy(name, 20, boom, bar);
			e.hiter = Make("hiter", e.transform, new Vector3(0, 0.5f, -2.5f)).transform;
			e.hiter.rotation = Quaternion.identity;
			(e.horn, e.coin) = (horn, coins);
			return e;
		}
		enemy_car1 car = Car("enemy_car"), police = Car("police");
		police.police = true;
		police.pol_light = Make("pol_light", police.transform, new Vector3(0, 1.2f, 0)).AddComponent<Light>();
		Sound(police.pol_light.gameObject, "siren", true);
		p.enemyCar = Host.Prefab(car.gameObject);
		p.police = Host.Prefab(police.gameObject);

		// The turret faces the way the tank does, its muzzle 3.5 before it, off the tank's box. It fires
		// 0.3 s after the car comes within range, so that it fires before the car reaches it.
		enemy_car1 tank = Enemy("enemy_tank1", 0, boom, bar);
		// Replaces the x tilt Enemy gave, leaving only the half turn about y.
		tank.transform.rotation = Quaternion.Euler(0, 180, 0);
		(tank.rotate_disable1, tank.shoot_bomb, tank.time_shot) = (true, true, 0.3f);
		tank.roll = Make("turret", tank.transform, new Vector3(0, 0.8f, 0)).transform;
		tank.roll.rotation = tank.transform.rotation;
		Paint(tank.roll.gameObject);
		tank.shooter = Make("muzzle", tank.roll, new Vector3(0, 0.8f, -3.5f)).transform;
		tank.shooter.rotation = tank.roll.rotation;
		tank.bomb_shot = Shot("enemy_shell", "ebomb1_1", boom, 2);
		p.tank = Host.Prefab(tank.gameObject);

		enemy_car1 tanker = Enemy("tanker", 15, boom, bar);
		var barrel = Prefab("barrel");
		barrel.AddComponent<Rigidbody>();
		barrel.AddComponent<tanker_greate>();
		// Creator's tankers are on screen for about 1.1 s.
		var throws = tanker.gameObject.AddComponent<tanker>();
		(throws.tk, throws.time) = (Host.Prefab(barrel), 0.4f);
		p.tanker = Host.Prefab(tanker.gameObject);

		var train = Prefab("enemy_train", "enemy_car1", 6, 1, 1.5f);
		var t = train.AddComponent<enemy_train>();
		(t.speed, t.Detonator, t.rotate_disable1, t.playerName, t.tex) = (30, boom, true, "train", bar);
		p.train = Host.Prefab(train);

		var plane = Prefab("plane", "plan");
		var e = plane.AddComponent<enemy_car1>();
		(e.speed, e.rotate_disable1, e.playerName, e.tex) = (80, true, "plane", bar);
		var bomb = Prefab("bomb", "Untagged", 0.3f, 0.3f, 0.3f);
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<plane_bomb>().Detonator = boom;
		var bomber = plane.AddComponent<bomber>();
		(bomber.time, bomber.tk) = (1, Host.Prefab(bomb));
		p.plane = Host.Prefab(plane);
		return p;
	}
}
