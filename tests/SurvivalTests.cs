/*
 * Tests drive the survival scene frame by frame through the Host and Game helpers, then assert on
 * static GameControler and SurvivalControler fields, on spawned objects and on GUI state. Most
 * tests begin with Load, which calls Game.Reset before loading Survival1. They set controller
 * fields before running any frames. The loops poll the live scene on every frame, and Until puts a
 * limit on each wait.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests
{
	/// <summary>
	/// Load returns the scene's SurvivalControler, so callers can change its fields before the
	/// first Host.Frame.
	/// </summary>
	static SurvivalControler Load()
	{
		Game.Reset();
		Application.LoadLevel(Scenes.Survival1);
		return GameObject.Find("GameControler").GetComponent<SurvivalControler>();
	}

	static GameDataManager Data() { return GameObject.Find("Startup").GetComponent<GameDataManager>(); }

	static Generator Gen(string name) { return Scenes.Objects[name].GetComponent<Generator>(); }

	/// <summary>
	/// Joins five generator fields into one string so that a single Assert.Equal checks them all.
	/// For example, "1 4 -4 250 8" means Number 1, MaxX 4, MinX -4, Push 250 and Wait 8.
	/// </summary>
	static string Options(Generator g) { return string.Format("{0} {1} {2} {3} {4}", g.Number, g.MaxX, g.MinX, g.Push, g.Wait); }

	static int[] Bonuses()
	{
		var all = Object.FindObjectsOfType(typeof(Bonus)).Cast<Bonus>();
		// Counts the live bonuses by message in a fixed order. The result {1,1,2} means one heart,
		// one sucker and two shields.
		return new[] { "ExtraHeart", "BonusSuckerSet", "BonusShieldSet" }.Select(m => all.Count(b => b.Message == m)).ToArray();
	}

	static void Until(System.Func<bool> done)
	{
		// Stops after 60*30 = 1800 frames, so a condition that never holds makes the next
		// assertion fail instead of looping forever.
		for (int i = 0; i < 60 * 30 && !done(); i++) Host.Frame();
	}

	[Fact]
	public void ClockShowsTimeSinceLoadAndStopsOnLoss()
	{
		Game.Reset();
		// Runs 70 seconds before the level loads. The clock therefore has to count from the level
		// load: 300 frames later it must show 00:05.
		Host.Frame(60 * 70);
		Application.LoadLevel(Scenes.Survival1);
		Host.Frame(60 * 5);
		Assert.Equal("00:05", Game.Text("Time").text);
		Until(() => GameControler.GameLose);
		string shown = Game.Text("Time").text;
		Host.Frame(60);
		// Time.timeScale stays positive here, so the unchanged text shows that the clock itself
		// stopped.
		Assert.True(Time.timeScale > 0);
		Assert.Equal(shown, Game.Text("Time").text);
	}

	[Fact]
	public void BonusesComeByScoreOneOfEachAFrameAndTakeEffect()
	{
		Load().MaxGenrate = 0;
		Host.Frame();
		GameControler.Score = 25000;
		Host.Frame();
		// A score of 25000 gives one bonus of each kind on one frame, then a second shield on the
		// next frame.
		Assert.Equal(new[] { 1, 1, 1 }, Bonuses());
		Host.Frame();
		Assert.Equal(new[] { 1, 1, 2 }, Bonuses());
		Until(() => Bonuses().Sum() == 0);
		Assert.Equal(-1, GameControler.Health);
		Assert.Equal(1, GameControler.BonusSucker);
		Assert.Equal(2, GameControler.BonusShield);
		Assert.True(GameObject.Find("MagnetEffect").GetComponent<Renderer>().enabled);
		// Once every earlier bonus has been collected, 40001 brings only one new shield.
		GameControler.Score = 40001;
		Host.Frame();
		Assert.Equal(new[] { 0, 0, 1 }, Bonuses());
	}

	[Fact]
	public void TimedBombsComeOnceAndBringTheMedalsInOrder()
	{
		var sc = Load();
		sc.MaxGenrate = 0;
		sc.Gold3BombTime = -175;
		sc.BronzBombTime = 1;
		sc.SilverBombTime = 2;
		sc.GoldBombTme = 3;
		sc.Gold2BombTime = 4;
		var bombs = new Dictionary<EnemyBomb, float>();
		var medals = new List<int> { 0 };
		GUITexture banner = Scenes.Objects["NextLevel"].GetComponent<GUITexture>();
		float bannerX = -500;
		for (int i = 0; i < 60 * 9; i++)
		{
			Host.Frame();
			foreach (EnemyBomb b in Object.FindObjectsOfType(typeof(EnemyBomb)))
				if (!bombs.ContainsKey(b)) bombs[b] = Time.timeSinceLevelLoad;
			int star = Data().getLevelMedalStar(1, "survival");
			// Adds a value only when the star count changes, so the list 0..6 proves that each
			// medal arrived once and in order.
			if (medals.Last() != star) medals.Add(star);
			// Keeps the largest banner x seen while the banner is enabled. It starts at -500, so a
			// final value above 0 shows the banner moved past 0.
			if (banner.enabled) bannerX = Mathf.Max(bannerX, banner.pixelInset.x);
		}
		string[] names = { "EnemyBomb_StartFaz6", "EnemyBomb", "EnemyBomb_StartFaz3", "EnemyBomb_StartFaz4", "EnemyBomb_StartFaz5", "EnemyBomb_StartFaz7" };
		Assert.Equal(names.Select(n => n + "(Clone)"), bombs.Keys.Select(b => b.name));
		for (int t = 0; t < 6; t++) Assert.InRange(bombs.Values.ElementAt(t) - t, 0, 0.02f);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, medals);
		Assert.Equal(new[] { false, false, false, true }, sc.SmallMedal.Select(m => m.enabled));
		Assert.Equal(7, SurvivalControler.Faz);
		Assert.True(bannerX > 0);
	}

	[Fact]
	public void PhasesReachTheGeneratorsAndWavesComeOnTime()
	{
		var sc = Load();
		Host.Frame();
		Host.MouseDown(Scenes.ScreenPoint(GameObject.Find("Player").transform.position));
		GameObject gc = GameObject.Find("GameControler");
		Generator big = Gen("GeneraterBigTimer");
		gc.SendMessage("StartFaz3");
		Assert.Equal(28, SurvivalControler.MaxNumberGenrate);
		Assert.Equal("1 4 -4 250 8", Options(big));
		gc.SendMessage("StartFaz4");
		Assert.Equal(0, big.Number);
		// Puts the existing bodies into the set first, so only bodies spawned later are added to
		// made.
		var seen = new HashSet<GameObject>(Object.FindObjectsOfType(typeof(Rigidbody)).Select(r => ((Rigidbody)r).gameObject));
		var made = new List<string>();
		for (int i = 0; i < 60 * 11; i++)
		{
			Host.Frame();
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)))
				if (seen.Add(r.gameObject) && r.name.StartsWith("Enemy")) made.Add(r.name);
		}
		// Eleven seconds must spawn exactly ten EnemyBig clones and no other enemy.
		Assert.Equal(Enumerable.Repeat("EnemyBig(Clone)", 10), made);
		Assert.Equal(170, SurvivalControler.MaxNumberGenrate);
		Assert.Equal("2 5 -5 300 25", Options(big));
		// after[f-5] holds the generator options expected 7 frames after StartFaz5, StartFaz6 and
		// StartFaz7.
		string[] after = { "1 4 -4 250 25", "2 5 -5 300 25", "2 5 -5 300 8" };
		for (int f = 5; f <= 7; f++)
		{
			gc.SendMessage("StartFaz" + f);
			Assert.Equal(0, big.Number);
			Host.Frame(7);
			Assert.Equal(f, SurvivalControler.Faz);
			Assert.Equal(after[f - 5], Options(big));
		}
		Generator wave = Gen("GeneraterTimer");
		// The wave starts one second from now and repeats every 2 s. A rise of at least 59 in
		// Number within one frame counts as a wave, and waves are expected at 0 s and 2 s, each
		// within 0.02 s.
		int start = sc.WaveTime = (int)Time.time + 1;
		sc.WaveTimeRepeat = 2;
		var rises = new List<float>();
		for (int i = 0, last = wave.Number; i < 60 * 4; i++, last = wave.Number)
		{
			Host.Frame();
			if (wave.Number >= last + 59) rises.Add(Time.time - start);
		}
		Assert.Equal(2, rises.Count);
		Assert.InRange(rises[0], 0, 0.02f);
		Assert.InRange(rises[1], 2, 2.02f);
		Assert.Equal(0, GameControler.Health);
	}

	[Fact]
	public void HendoneTakes5000DownToZeroAndIsUntaggedForASecond()
	{
		Load().MaxGenrate = 0;
		Host.Frame(60 * 4);
		GameControler.Score = 7000;
		GameObject hendone = GameObject.Find("Hendone");
		// 7000 - 5000 = 2000. The next step, 55 frames later, has no effect while the object is
		// untagged. The step after the tag returns drops 2000 to 0, not to -3000.
		Game.StepOnHendone();
		Assert.Equal(2000, GameControler.Score);
		Assert.Equal("Untagged", hendone.tag);
		Host.Frame(55);
		Game.StepOnHendone();
		Assert.Equal(2000, GameControler.Score);
		Host.Frame(5);
		Assert.Equal("Hendone", hendone.tag);
		Game.StepOnHendone();
		Assert.Equal(0, GameControler.Score);
		Assert.Equal(2, GameControler.Health);
	}

	[Fact]
	public void ThreeHitsOpenTheSurvivalMenu()
	{
		// Runs once as-is and once with BombTime 1. Only the second run expects Star0 and
		// IGM_NextLevel to be shown.
		foreach (bool medal in new[] { false, true })
		{
			var sc = Load();
			if (medal) sc.BombTime = 1;
			Host.Frame();
			GameControler.Score = 9000;
			// The menu counts as open once timeScale reaches 0. Level time must then stay the same
			// for the next 60 frames.
			Until(() => Time.timeScale == 0);
			float frozen = Time.timeSinceLevelLoad;
			Host.Frame(60);
			Assert.Equal(frozen, Time.timeSinceLevelLoad);
			Assert.True(GameControler.Health >= 3);
			Assert.Equal(GameControler.Score, Data().getLevelScore(1, "survival"));
			Assert.True(GameControler.Score > 0);
			Assert.Equal(new[] { medal, false, false, false, medal }, new[] { "Star0", "Star1", "Star2", "PlatinFinal", "IGM_NextLevel" }.Select(n => Game.Tex(n).enabled));
			Assert.True(GameObject.Find("Loading").GetComponent<FB_Load>().enabled);
			Assert.True(Game.Tex("LoginBTN").enabled);
			if (!medal) continue;
			GameObject startup = GameObject.Find("Startup");
			Game.TapButton("IGM_NextLevel");
			Host.Frame(13);
			Assert.Equal(Scenes.Survival2, Application.loadedLevel);
			GameControler gc = GameObject.Find("GameControler").GetComponent<GameControler>();
			Assert.True(gc.LevelNumber == 2 && gc.SurvivalMode);
			// Startup must be the same instance after Survival2 loads.
			Assert.Same(startup, GameObject.Find("Startup"));
		}
	}

	// Dying by hits sends "Lose" while Update also opens the menu: it must open once (coins once, the record seen).
	[Fact]
	public void DeathByHitsOpensTheMenuOnce()
	{
		var sc = Load();
		sc.MaxGenrate = 0;
		sc.Shield = false;
		Host.Frame(60 * 4);
		GameControler.Score = 16000;
		GameControler.LevelCoin = 2;
		// Three steps one second apart take 15000 from 16000. The saved score must be 1000, and
		// the two level coins must be counted once.
		for (int i = 0; i < 3; i++)
		{
			Game.StepOnHendone();
			Host.Frame(60);
		}
		Until(() => Time.timeScale == 0);
		Assert.Equal(2, Data().Coins);
		Assert.Equal(1000, Data().getLevelScore(1, "survival"));
		Assert.True(Game.Tex("NewRecord").enabled);
	}
}
