/*
 * Checks the splash scene, the main menu's new game, load, options and credits, the levels window,
 * and in-level pause and game over. Scene changes are read from Application.loadedLevel after the
 * clock has run, so each run time sets how far a load has got.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashFadesInShowsTheOverlayAndLoadsTheMenu()
	{
		Host.Start(0);
		Run(4.1f);
		var s = Find("Starting").GetComponent<starting>();
		Assert.False(Screen.showCursor);
		Assert.True(s.bg.color.a > 0 && s.helathBg.color.a > 0.5f);
		Assert.True(s.helathBg.audio.isPlaying);
		Texture frame = s.loadingBg.texture;
		Run(0.1f);
		Assert.NotEqual(frame, s.loadingBg.texture);
		// At 13.9 seconds the splash is still scene 0; by 14.1 it has loaded the main menu.
		Run(9.8f);
		Assert.Equal(0, Application.loadedLevel);
		Run(0.2f);
		Assert.Equal("1MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NewGameAsksThenResetsProgressAndOpensTheGarage()
	{
		Host.Start(1);
		Run(0.1f);
		Menu.money = 99;
		Menu.current_gun1 = 2;
		Click("NewGame", "No");
		Assert.True(Drawn("NewGame"));
		Click("NewGame", "Yes");
		// Yes resets money to 750 and guns, armour and ammunition to zero, whatever they held
		// before.
		Assert.Equal((750, 0, 0, 0, 0, 0f), (Menu.money, Menu.current_gun1, Menu.current_armor, Menu.bullets, Menu.rokets, Menu.speeder));
		Assert.True(Drawn("Guns") && Drawn("Money : 750 $"));
	}

	[Fact]
	public void LoadWithoutASaveDoesNothingAndAfterOneRestoresIt()
	{
		Host.Start(1);
		Run(0.1f);
		Click("Load");
		Assert.False(Drawn("Guns"));
		Assert.True(Drawn("NewGame"));
		// With no save, Load changes neither the screen nor the money.
		Assert.Equal(0, Menu.money);
		Host.Reset(prefs);
		Levels.Register();
		Garage();
		Click("Select Car", "Guns", "gun1_low", "Other", "buy_bullets", "Body Color");
		Host.Slide(1, 0.25f);
		Run(0.1f);
		// The reset reuses the same prefs file, and the load below expects the values the garage
		// wrote there.
		Host.Reset(prefs);
		Levels.Register();
		Host.Start(1);
		Run(0.1f);
		Click("Load");
		MainMenu m = Menu;
		Run(0.1f);
		Material body = m.carSkin[m.current_car].car_material[0];
		// 750 less 500 for gun1_low and 100 for bullets gives 150, and slider 1 had set the body's
		// red to 0.25.
		Assert.Equal((150, 1, 100, 0.25f), (m.money, m.current_gun1, m.bullets, body.color.r));
		Assert.Equal(PlayerPrefs.GetInt("current_car"), m.current_car);
		Assert.Same(body, Find("body").renderer.sharedMaterial);
		Assert.True(Drawn("Guns"));
	}

	[Fact]
	public void OptionsSetQualitySoundMusicVolumeAndFullScreen()
	{
		Host.Start(1);
		Run(0.1f);
		Click("Options", "Fantastic");
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		Host.Slide(1, 80);
		Run(1);
		// A slider value of 80 sets the listener volume to 0.8, and the label shows 80.
		Assert.Equal(0.8f, AudioListener.volume, 3);
		Assert.True(Drawn("Vulome ( 80 )"));
		Click("Play Sound", "Play Music");
		Run(1);
		// Play Sound mutes the listener and Play Music stops the menu music; a second Play Music
		// starts it again.
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Menu.audio.isPlaying);
		Click("Play Music");
		Assert.True(Menu.audio.isPlaying);
		Host.Press("f");
		Run(0.02f);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void CreditsOpensTheStudiosAddress()
	{
		Host.Start(1);
		Run(0.1f);
		Click("Credits");
		// The host records the address that Credits opens in its log.
		Assert.Contains("open URL: http://www.studio.example/", Host.log);
	}

	[Fact]
	public void LevelsWindowOpensLevelsByProgressAndNextLoadsTheChosenOne()
	{
		Garage();
		Click("( Next )");
		// At the start of a game, two level buttons show the lock.
		Assert.Equal(2, Host.Gui.Count(c => c.text == "level_lock"));
		Menu.currentGameLevel = 3;
		Click("level2");
		Assert.True(Drawn("level3") && !Drawn("level_lock"));
		Click("( Next )");
		Run(2);
		// Two seconds after Next the menu scene is still loaded, and a second later the chosen
		// level 2 is up as scene 3.
		Assert.Equal(1, Application.loadedLevel);
		Run(1);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void InALevelTheMenuCarriesOnWithTheChosenCarAndOnlyTheBoughtGun()
	{
		Garage();
		if (Menu.current_car == 0) Click("Select Car");
		Click("Guns", "gun1_low");
		Click("( Next )", "level1", "( Next )");
		Run(3);
		// Inside a level the menu object lives on as MainMenuActive, and with car 1 chosen the
		// player car sits under PlCar2.
		Assert.NotNull(Find("MainMenuActive"));
		Assert.Null(Find("MainMenu"));
		Assert.Same(Find("PlCar2").transform, Find("PlayerCar1").transform.parent);
		string shown = Host.Show();
		Assert.Contains("object Guns1_1 ", shown);
		Assert.DoesNotContain(new[] { "Guns1_2", "Guns1_3", "Guns2_1", "Guns2_2", "Guns2_3" }, g => shown.Contains("object " + g + " "));
	}

	[Fact]
	public void PausePlaysRestartsAndGoesToTheMenu()
	{
		Level();
		Host.Press("escape");
		Run(0.1f);
		// Escape pauses by dropping the time scale to near zero and drawing the pause window.
		Assert.True(Drawn("Puase") && Time.timeScale < 0.001f);
		Click("Play");
		Assert.Equal(1, Time.timeScale);
		Host.Press("p");
		Run(0.1f);
		Click("Restart");
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Host.Press("escape");
		Run(0.1f);
		Click("Menu");
		Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drawn("Guns"));
	}

	[Fact]
	public void GameOverShowsTheRunAndKeepsTheBestScorePerLevel()
	{
		Pcar p = Level();
		(Menu.enemysKill, Menu.moneyKill) = (8, 100);
		p.health = 0;
		Run(8);
		Assert.True(Drawn("Game Over"));
		MainMenu m = Menu;
		Assert.True(m.enemysKill >= 8);
		Host.Press("escape");
		Run(0.1f);
		Assert.True(Drawn("Game Over") && !Drawn("Puase"));
		Assert.Contains(Host.Gui, c => c.text.StartsWith("Enemys Kill") && c.text.EndsWith("(" + m.enemysKill + ")"));
		// The score is a quarter of kills plus money over 100 plus time, computed from the same
		// fields the window shows.
		Assert.Contains(Host.Gui, c => c.text.StartsWith("Score") && c.text.EndsWith("(" + (m.enemysKill + m.moneyKill / 100 + m.time) / 4 + ")"));
		Click("(Restart)");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal((0, 0), (Menu.enemysKill, Menu.moneyKill));
		Player.health = 0;
		Run(8);
		Click("(Menu)");
		Run(0.1f);
		Assert.True(Drawn("Guns"));
		// Going back to the menu stores a score for level 1.
		Assert.True(PlayerPrefs.GetInt("scoreLevel1") > 0);
	}
}
