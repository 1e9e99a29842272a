/*
 * Drives the garage through the shared Play helpers, starting each test from a new game with 750
 * money. Each test clicks GUI labels, then reads MainMenu fields, drawn labels or scene objects to
 * check prices, ownership, car swaps, colours, the money and level windows, and saving.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
	/// <summary>
	/// True when an active object has this name; the car's mounted gun models are checked this way.
	/// </summary>
	static bool Shown(string gun) => Find(gun) != null;

	[Fact]
	public void GunsTabBuysWhenMoneyIsEnoughSelectsBoughtGunsAndShowsThemOnTheCar()
	{
		Garage();
		Click("Guns", "gun1_low");
		// From 750, buying gun1_low leaves 250, so it costs 500.
		Assert.Equal((250, 1), (Menu.money, Menu.current_gun1));
		Assert.True(Shown("Guns1_1") && !Shown("Guns1_2"));
		Click("gun1_normal");
		// At 250 money, gun1_normal is neither bought nor selected.
		Assert.Equal((250, 1), (Menu.money, Menu.current_gun1));
		Menu.money = 2500;
		Click("gun1_normal", "gun1_low");
		// 2500 less 500 leaves 2000 as gun1_normal's price; going back to gun1_low, which is
		// owned, charges nothing and reselects it.
		Assert.Equal((500, 1), (Menu.money, Menu.current_gun1));
		Assert.True(Drawn("Status:Free"));
		Click("close");
		Assert.False(Drawn("gun1_low"));
	}

	[Fact]
	public void RoketsAndArmorTabsChargeTheirPrices()
	{
		Garage();
		Menu.money = 20000;
		Click("Rokets", "roket_high", "roket_low", "Armor", "armor_normal");
		// 20000 less these three purchases leaves 4000, so together they cost 16000.
		Assert.Equal((4000, 1, 2), (Menu.money, Menu.current_gun2, Menu.current_armor));
		Assert.True(Shown("Guns2_1") && !Shown("Guns2_3"));
	}

	[Fact]
	public void OtherTabTopsUpOnlyWithAGunThatUsesIt()
	{
		Garage();
		Click("Other", "buy_bullets", "buy_speeder");
		// With no gun that uses them, neither top-up is sold.
		Assert.Equal((750, 0, 0f), (Menu.money, Menu.bullets, Menu.speeder));
		Click("Guns", "gun1_low", "Other", "buy_bullets", "buy_rokets", "buy_speeder");
		// 750 less 500 for the gun and 100 for bullets leaves 150; rokets need a roket gun.
		Assert.Equal((100, 0, 0f, 150), (Menu.bullets, Menu.rokets, Menu.speeder, Menu.money));
	}

	[Fact]
	public void OtherTabStopsAtTheCaps()
	{
		Garage();
		Click("Guns", "gun1_low", "Rokets");
		Menu.money = 20000;
		Click("roket_low", "Other");
		(Menu.bullets, Menu.rokets, Menu.speeder) = (500, 100, 200);
		Click("buy_bullets", "buy_rokets", "buy_speeder");
		// roket_low took 1000, and buying at the caps charges nothing.
		Assert.Equal(19000, Menu.money);
		(Menu.bullets, Menu.rokets, Menu.speeder) = (450, 90, 190);
		Click("buy_bullets", "buy_rokets", "buy_speeder");
		// From just below the caps, each top-up stops at its cap, and the three together cost 850.
		Assert.Equal((500, 100, 200f, 18150), (Menu.bullets, Menu.rokets, Menu.speeder, Menu.money));
	}

	[Fact]
	public void SelectCarAndThePictureSwapTheCarsAndTheDriversCard()
	{
		Garage();
		int first = Menu.current_car;
		Click("Select Car");
		Assert.Equal(1 - first, Menu.current_car);
		Assert.Same(Menu.carSkin[1 - first].car_material[0], Find("body").renderer.sharedMaterial);
		Assert.True(Drawn(first == 0 ? "Name : Sarah Jeanette" : "Name : John Connor"));
		Click(Menu.carSkin[1 - first].pic_tex.name);
		Assert.Equal(first, Menu.current_car);
		// A single child under CreateCar means the car was replaced, not a second one added.
		Assert.Single(Find("CreateCar").transform.Cast<Transform>());
	}

	[Fact]
	public void ColourButtonsSlidersAndSkinsChangeTheCarsMaterials()
	{
		Garage();
		Material[] m = Menu.carSkin[Menu.current_car].car_material;
		Click("Skin", "C");
		Assert.Same(Menu.carSkin[Menu.current_car].car_skin_tex[2], m[0].mainTexture);
		Click("Back", "Roll Color");
		Host.Slide(3, 0.4f);
		Run(0.1f);
		// Slider 3 sets the blue channel of material 1, and material 2 follows it.
		Assert.Equal(0.4f, m[1].color.b);
		Assert.Equal(m[1].color, m[2].color);
		Click("Back", "Random");
		Assert.NotEqual(0.4f, m[1].color.b);
	}

	[Fact]
	public void MoneyAndLevelWindowsShowMoneyStarsAndPower()
	{
		Garage();
		Menu.money = 20000;
		Click("Guns", "gun1_normal", "Armor", "armor_low");
		// 20000 less 2000 for gun1_normal and this total give 2500 as armor_low's price.
		Assert.True(Drawn("Money : 15500 $"));
		Assert.True(Drawn("* *") && Drawn("    *") && Drawn("*") && Drawn("  * *"));
		Assert.True(Drawn("4/10"));
	}

	[Fact]
	public void GarageSavesProgressAsItRuns()
	{
		Garage();
		Click("Guns", "gun1_low");
		Assert.Equal(250, PlayerPrefs.GetInt("Money"));
		// The purchase reaches PlayerPrefs and the prefs file at once, stored as a tab-separated
		// line.
		Assert.Contains("guns1_boy1\tFree", File.ReadAllLines(prefs));
	}
}
