/*
 * Drives the menu and level scenes through Game's boot and tap helpers, then checks menu
 * navigation, the result and pause screens, stats, sound toggles, help paging, layout on another
 * screen size, and the piston, rotater and player trigger. Every test starts from Game.Boot or
 * Game.Level, which reset the fake host and reload the menu. The game's static fields, such as
 * MainMenuControler.State and GameControler's, are read and written directly. Time passes only
 * through Host.Frame, so frame counts stand in for waits.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	// Plays a campaign level to its result screen: no enemies made, then the last wave counts as done (or all hearts lost).
	static void Result(int level, bool win)
	{
		Application.LoadLevel(level);
		Host.Frame();
		// With every generator's Number at 0, no enemy can end the run before the outcome is
		// forced.
		foreach (Generator g in Object.FindObjectsOfType(typeof(Generator))) g.Number = 0;
		Host.Frame(185);
		// Health 3 is the lost case here; GeneratFinal alone stands for a finished campaign.
		if (win) GameControler.GeneratFinal = true; else GameControler.Health = 3;
		// The result screen freezes time, which ends the loop. The 900-frame cap stops a missing
		// result from hanging the test.
		for (int i = 0; i < 900 && Time.timeScale > 0; i++) Host.Frame();
	}

	[Fact]
	public void SurvivalButtonMovesTheCameraAndIgnoresTapsWhileItMoves()
	{
		Game.Boot();
		Game.TapObject("SurvivalBTN");
		Assert.Equal("SurvivalPage", MainMenuControler.State);
		Assert.True(MainMenuControler.CameraInMove);
		// With the state moved elsewhere, a tap that got through would set it back to
		// SurvivalPage, so the next assert catches it.
		MainMenuControler.State = "World1";
		Game.TapObject("SurvivalBTN");
		Assert.Equal("World1", MainMenuControler.State);
		Host.Frame(20);
		Assert.False(MainMenuControler.CameraInMove);
		// After 20 frames the camera has stopped at the survival page's position.
		Assert.Equal(new Vector3(20, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void ResultButtonsLoadTheNextLevelAndTheSameLevelKeepingStartup()
	{
		// The Startup object is kept so the test can check that it survives both level loads as
		// the same instance.
		GameObject startup = Game.Boot().gameObject;
		Result(Scenes.Level1, true);
		Assert.True(GameObject.Find("GUI_WIN").activeSelf);
		Game.TapButton("IGM_NextLevel");
		// The 13 frames cover the button's delay before the load.
		Host.Frame(13);
		Assert.Equal(Scenes.Level2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.Find("AdManager").GetComponent<AdManager>().Interstitial.Shown);
		Result(Scenes.Level2, false);
		GameObject controler = GameObject.Find("GameControler");
		// The flag is cleared so the next check proves that Again shows a new interstitial.
		GameObject.Find("AdManager").GetComponent<AdManager>().Interstitial.Shown = false;
		Game.TapButton("IGM_Again");
		Host.Frame(13);
		Assert.Equal(Scenes.Level2, Application.loadedLevel);
		// A destroyed Unity object compares equal to null, so this proves the level was reloaded,
		// not reused.
		Assert.True(controler == null && GameObject.Find("GameControler") != null);
		Assert.True(GameObject.Find("AdManager").GetComponent<AdManager>().Interstitial.Shown);
		Assert.Same(startup, GameObject.Find("Startup"));
		// Only one GameDataManager may exist after the reloads.
		Assert.Single(Object.FindObjectsOfType(typeof(GameDataManager)));
	}

	[Fact]
	public void PauseMenuResumesOrQuitsToTheMainMenu()
	{
		GameObject startup = Game.Level(Scenes.Level1).gameObject;
		// 200 frames of play run before the first pause.
		Host.Frame(200);
		GameObject menu = Scenes.Objects["InGameMenu"];
		Game.TapButton("PauseBTN");
		Host.Frame(8);
		// Pausing shows the menu, sets InMenu, pauses audio and sets timeScale to 0.
		Assert.True(menu.activeSelf && GameControler.InMenu && AudioListener.pause);
		Assert.Equal(0f, Time.timeScale);
		Game.TapButton("PauseBTN");
		Host.Frame(8);
		Game.TapButton("IGM_Resume");
		Host.Frame(8);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameControler.InMenu || AudioListener.pause);
		Assert.False(menu.activeSelf);
		Game.TapButton("PauseBTN");
		Host.Frame(8);
		Game.TapButton("IGM_Quit");
		Host.Frame(13);
		// Quitting loads the menu scene with time running again and the menu on its World1 page.
		Assert.Equal(Scenes.Menu, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("World1", MainMenuControler.State);
		Assert.NotNull(GameObject.Find("MenuControler"));
		Assert.Same(startup, GameObject.Find("Startup"));
	}

	[Fact]
	public void StatsCountCampaignStarsAndSurvivalMedals()
	{
		var data = Game.Boot();
		data.setLevelScore(1, 900, "campaign");
		data.setLevelCampaignStar(1, 3);
		data.setLevelScore(2, 500, "campaign");
		data.setLevelCampaignStar(2, 2);
		// Level 4 gets 3 stars but no score. The expected star total is 3 + 2 = 5, so these stars
		// do not count.
		data.setLevelCampaignStar(4, 3);
		data.setSurvivalMedal(1, 6);
		data.setSurvivalMedal(2, 3);
		// The menu is reloaded so the stat texts are rebuilt from the values saved above.
		Application.LoadLevel("Menu");
		Host.Frame();
		string[] names = { "Stars", "Boronz", "Silver", "Gold", "Platin" };
		string[] want = { "5", "2", "2", "4", "1" };
		for (int i = 0; i < 5; i++) Assert.Equal(want[i], GameObject.Find(names[i]).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SoundSettingsStartOnAndEachToggleSavesAndShowsIt()
	{
		Game.Boot();
		Renderer soundOff = GameObject.Find("SoundOff").GetComponent<Renderer>(), musicOff = GameObject.Find("MusicOff").GetComponent<Renderer>();
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		Assert.Equal(1, PlayerPrefs.GetInt("Game_Volume"));
		Assert.Equal(1, PlayerPrefs.GetInt("Game_MusicVolume"));
		Assert.False(soundOff.enabled || musicOff.enabled);
		Assert.Equal(1f, AudioListener.volume);
		// Both switches start on, with the listener at full volume and the camera's music at 0.3.
		Assert.Equal(0.3f, music.volume);
		Game.TapObject("SoundBTN");
		Assert.Equal(0, PlayerPrefs.GetInt("Game_Volume"));
		Assert.True(soundOff.enabled);
		Assert.Equal(0f, AudioListener.volume);
		Game.TapObject("MusicBTN");
		Assert.Equal(0, PlayerPrefs.GetInt("Game_MusicVolume"));
		Assert.True(musicOff.enabled);
		Assert.Equal(0f, music.volume);
		// Turning sound back on leaves the music setting off.
		Game.TapObject("SoundBTN");
		Assert.Equal(1, PlayerPrefs.GetInt("Game_Volume"));
		Assert.False(soundOff.enabled);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void InGameSoundButtonTogglesTheListenerAndLeavesTimeFrozen()
	{
		Game.Level(Scenes.Level1);
		GameObject menu = Scenes.Objects["InGameMenu"];
		GUITexture tex = Game.Tex("IGM_Sound");
		Texture on = tex.texture, off = tex.GetComponent<Voice_Btn>().Textur_OFF;
		// The menu is shown and time frozen by hand, as after a pause, so the button must react
		// while timeScale is 0.
		menu.SetActive(true);
		Time.timeScale = 0;
		Host.Frame();
		Assert.Same(on, tex.texture);
		Game.TapButton("IGM_Sound");
		Assert.Equal(0f, AudioListener.volume);
		// The button swaps its texture between its own and Textur_OFF.
		Assert.Same(off, tex.texture);
		Assert.Equal(0, PlayerPrefs.GetInt("Game_Volume"));
		// The toggle does not restart time.
		Assert.Equal(0f, Time.timeScale);
		Game.TapButton("IGM_Sound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(on, tex.texture);
		Assert.Equal(1, PlayerPrefs.GetInt("Game_Volume"));
	}

	[Fact]
	public void HelpPagesWrapAroundShowingOnlyOne()
	{
		Game.Boot();
		var help = GameObject.Find("Help").GetComponent<MMHelp>();
		int[] shown = new int[4];
		help.Back();
		shown[0] = System.Array.FindIndex(help.HelpPictures, p => p.activeSelf);
		help.Next();
		help.Next();
		shown[1] = System.Array.FindIndex(help.HelpPictures, p => p.activeSelf);
		help.Next();
		shown[2] = System.Array.FindIndex(help.HelpPictures, p => p.activeSelf);
		shown[3] = System.Array.FindAll(help.HelpPictures, p => p.activeSelf).Length;
		// Traced: Back gives 2, two Next steps give 1 (2 → 0 → 1), one more gives 2, so paging
		// wraps at both ends. The last entry counts the active pictures: 1.
		Assert.Equal(new[] { 2, 1, 2, 1 }, shown);
	}

	[Fact]
	public void LayoutFollowsAScreenOtherThanTheReference()
	{
		Game.Boot();
		Screen.width = 1280;
		Screen.height = 720;
		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		// The panels are activated so their layout code runs on the next frame.
		foreach (string panel in new[] { "GUI_WIN", "GUI_Lose" }) Scenes.Objects[panel].SetActive(true);
		Scenes.Objects["NoCoin"].SetActive(true);
		Host.Frame();
		Rect lose = Game.Tex("LoseBack").pixelInset;
		// x and width scale by 1280 / 1438: 300 becomes about 267.04 and 840 about 747.71. y and
		// height stay at 120 and 480.
		Assert.Equal(300 * 1280 / 1438f, lose.x, 3);
		Assert.Equal(120f, lose.y, 3);
		Assert.Equal(840 * 1280 / 1438f, lose.width, 3);
		Assert.Equal(480f, lose.height, 3);
		GUITexture back = Game.Tex("WinBack");
		// The win backdrop is centered on a full 1280 × 720 screen. The hit tests near two
		// opposite corners confirm that it covers the screen.
		Assert.Equal(new Rect(-640, -360, 1280, 720), back.pixelInset);
		Assert.True(back.HitTest(new Vector3(1, 1)) && back.HitTest(new Vector3(1279, 719)));
		// x = (1280 − 400) / 2 = 440 centers the 400-wide notice.
		Assert.Equal(new Rect(440, 630, 400, 120), Game.Tex("NoCoin").pixelInset);
	}

	/// <summary>
	/// Returns whether the piston's player trigger and its enemy trigger are enabled, in that
	/// order.
	/// </summary>
	static bool[] Triggers(Piston_LandEscap_R p)
	{
		return new[] { p.Trigger.GetComponent<Collider>().enabled, p.EnemyTrigger.GetComponent<Collider>().enabled };
	}

	// Runs frames until the piston rests at the given end (moved less than 0.001 in a frame).
	static int Arrive(Piston_LandEscap_R p, float x)
	{
		// NaN never compares as close, so the first frame can never count as resting.
		float last = float.NaN;
		for (int i = 1; i < 600; i++)
		{
			Host.Frame();
			float now = p.transform.position.x;
			// The piston counts as resting when it is within 0.11 of the end and moved less than
			// 0.001 since the last frame. The return value is that frame's number, or -1 after 599
			// frames.
			if (Mathf.Abs(now - x) < 0.11f && Mathf.Abs(now - last) < 0.001f) return i;
			last = now;
		}
		return -1;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PistonStrokesWithTriggersOffOnTheReturn(bool upToDown)
	{
		Game.Level(Scenes.Level1);
		var p = Scenes.Objects["PistonLandScape"].GetComponent<Piston_LandEscap_R>();
		// Both values of UpToDown are checked for the same stroke.
		p.UpToDown = upToDown;
		Assert.True(Arrive(p, p.MaxX) > 0);
		Assert.Equal(new[] { false, false }, Triggers(p));
		float end = p.transform.position.x;
		Host.Frame(120);
		// The piston holds its far end for 120 frames.
		Assert.Equal(end, p.transform.position.x, 3);
		// The return takes more than 10 frames. Both triggers stay off while it lasts, stay off
		// for 60 frames after, and are on within 15 more.
		Assert.True(Arrive(p, p.MinX) > 10);
		Assert.Equal(new[] { false, false }, Triggers(p));
		Host.Frame(60);
		Assert.Equal(new[] { false, false }, Triggers(p));
		Host.Frame(15);
		Assert.Equal(new[] { true, true }, Triggers(p));
	}

	[Fact]
	public void ShieldedPlayerTouchingThePistonTurnsOnlyItsPlayerTriggerOff()
	{
		Game.Level(Scenes.Level1);
		var p = Scenes.Objects["PistonLandScape"].GetComponent<Piston_LandEscap_R>();
		Host.Frame(200);
		Arrive(p, p.MinX);
		while (!p.Trigger.GetComponent<Collider>().enabled) Host.Frame();
		GameObject.Find("GameControler").SendMessage("BonusShieldSet");
		// This puts the player in the piston's path on the ground line.
		GameObject.Find("Player").transform.position = new Vector3(-7.6f, -3.45f, 0);
		// Up to 60 frames run, stopping once the player trigger switches off.
		for (int i = 0; i < 60 && p.Trigger.GetComponent<Collider>().enabled; i++) Host.Frame();
		Assert.Equal(new[] { false, true }, Triggers(p));
		// The piston stops short of MaxX, and with the shield on the touch does not lose the game.
		Assert.True(p.transform.position.x < p.MaxX - 0.1f);
		Assert.False(GameControler.GameLose);
	}

	[Fact]
	public void RotaterTurnsByItsDegreesASecond()
	{
		Game.Level(Scenes.Level1);
		Transform magnet = Scenes.Objects["MagnetEffect"].transform;
		float start = magnet.localEulerAngles.z;
		Host.Frame(60);
		// 60 frames are taken as one second, so the rotation is 90 degrees a second.
		Assert.Equal(90f, magnet.localEulerAngles.z - start, 2);
	}

	[Fact]
	public void PlayerTriggerPushesOnlyBodiesWithAPusherTag()
	{
		Game.Level(Scenes.Level1);
		Host.Frame(200);
		GameObject player = GameObject.Find("Player");
		// Holding the pointer on the player turns the wind trigger on.
		Host.MouseDown(Scenes.ScreenPoint(player.transform.position));
		Host.Frame();
		var bodies = new Rigidbody[3];
		string[] tags = { "Enemy", "EnemyGravity", "Untagged" };
		for (int i = 0; i < 3; i++)
		{
			// Three coin copies are placed 3 units above the player, 0.5 apart, with the tags
			// Enemy, EnemyGravity and Untagged.
			var coin = (Transform)Object.Instantiate(Scenes.Objects["Coin"].transform, player.transform.position + new Vector3(0.5f * i - 0.5f, 3, 0), Quaternion.identity);
			coin.tag = tags[i];
			bodies[i] = coin.GetComponent<Rigidbody>();
		}
		Host.Frame(10);
		Assert.True(GameObject.Find("Trigger").GetComponent<Collider>().enabled);
		// Both tagged bodies end 7 × 9 / 60 = 1.05 faster upward than the untagged one, and match
		// each other.
		Assert.Equal(bodies[2].velocity.y + 7 * 9 / 60f, bodies[0].velocity.y, 3);
		Assert.Equal(bodies[0].velocity.y, bodies[1].velocity.y, 3);
	}
}
