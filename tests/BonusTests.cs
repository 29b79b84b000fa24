/*
 * Runs Level 1's scene frame by frame to check the bonus system: free bonuses by level range, shop
 * items applied at level start, the stacked tornado, fan and time buttons, and the timed shield,
 * magnet and friend effects. Each test starts with Load, which calls Game.Reset, loads Level1 and
 * sets the chosen LevelNumber. It then sets GameDataManager shop counts and steps frames with
 * Host.Frame. Results are read from GameControler's static fields and the GUI elements.
 */
using UnityEngine;
using Xunit;

public class BonusTests
{
	/// <summary>
	/// Set by each Load and read by the test that called it; the assembly runs tests one at a time,
	/// so no other test changes them meanwhile.
	/// </summary>
	static GameDataManager data;
	static GameControler gc;

	// Level 1's scene with another LevelNumber, stopped before its first frame.
	static void Load(int level)
	{
		Game.Reset();
		Application.LoadLevel("Level1");
		data = GameObject.Find("Startup").GetComponent<GameDataManager>();
		gc = Scenes.Objects["GameControler"].GetComponent<GameControler>();
		// Changed before any Host.Frame, so the level start on the first frame uses this number.
		gc.LevelNumber = level;
	}

	// No enemies, so no hearts are lost while the timed bonuses run out.
	static void Calm()
	{
		Scenes.Objects["Generator1"].SendMessage("GenerateDisable");
		Host.Frame();
	}

	[Fact]
	public void LevelStartGivesFreeBonusesByRangeAndAppliesShopItems()
	{
		// Each row is a level and the expected BonusFan, BonusTornado and BonusTime after the
		// first frame. For example, "20 010" means level 20 starts with one free tornado and no
		// fan or time bonus.
		foreach (string row in new[] { "1 000", "2 100", "15 000", "20 010", "30 000", "40 001", "45 000", "50 100" })
		{
			Load(int.Parse(row.Split(' ')[0]));
			Host.Frame();
			// The three counters are joined as text, so each must be a single digit here.
			Assert.Equal(row.Split(' ')[1], "" + GameControler.BonusFan + GameControler.BonusTornado + GameControler.BonusTime);
		}
		// With no shop items (the last row, level 50), the shield scale is 2, the push force 7 and
		// Health 0.
		Assert.Equal(2, Scenes.Objects["Sheild_Effect"].transform.localScale.x);
		Assert.Equal(7, Scenes.Objects["Trigger"].GetComponent<Pusher_Tag>().PushForce.y);
		Assert.Equal(0, GameControler.Health);

		Load(20);
		// Shop items and the saved score are set after Load but before the first frame, so level
		// start applies them.
		foreach (string item in new[] { "ShieldShop", "MagnetShop", "PowerpuffShop", "HeartShop" }) data.setItem(item, 1);
		data.setLevelScore(20, 4200);
		Host.Frame(3);
		// The shop items raise the shield scale to 4, the push force to 12 and Health to -1, with
		// the first heart fully opaque. The saved 4200 shows as the best score.
		Assert.Equal(4, Scenes.Objects["Sheild_Effect"].transform.localScale.x);
		Assert.Equal(12, Scenes.Objects["Trigger"].GetComponent<Pusher_Tag>().PushForce.y);
		Assert.Equal(-1, GameControler.Health);
		Assert.Equal(1, Game.Tex("Heart0").color.a);
		Assert.Equal("4200", Game.Text("BestScore").text);
	}

	[Fact]
	public void MouseSpendsTheFreeTornadoBeforeTheShopOnesWhileButtonsStackAndFade()
	{
		Load(20);
		data.TornadoShop = 1;
		data.FanShop = 1;
		data.TimeShop = 1;
		Host.Frame(60);
		// Buttons stack downward from y 560 in steps of 110 * 1.15 = 126.5: tornado at 560, fan at
		// 433.5, time at 307. The tornado count is 2: one free at level 20 plus one from the shop.
		Assert.Equal(560, Game.Tex("TornadoBTN").pixelInset.y);
		Assert.Equal(560 - 110 * 1.15f, Game.Tex("FanBTN").pixelInset.y, 3);
		Assert.Equal(560 - 2 * 110 * 1.15f, Game.Tex("TimeBTN").pixelInset.y, 3);
		Assert.Equal("2", Game.Text("TornadoBTN_Num").text);

		// The first tap spends the free tornado and keeps the shop one. It starts turbo and scales
		// the trigger to 2.5 * 6 = 15.
		Game.TapButton("TornadoBTN");
		Assert.Equal(0, GameControler.BonusTornado);
		Assert.Equal(1, data.TornadoShop);
		Assert.Equal("turbo", Musmus.State);
		Assert.Equal(2.5f * 6, Scenes.Objects["Trigger"].transform.localScale.x);
		Host.Frame(40);
		// After 40 frames the count has dropped to 1 and the button is nearly opaque again.
		Assert.Equal("1", Game.Text("TornadoBTN_Num").text);
		Assert.True(Game.Tex("TornadoBTN").color.a > 0.9f);

		// The second tap spends the shop tornado. Sixty frames later the count is hidden, the
		// button sits at y -2000, and fan and time have moved up to 560 and 433.5.
		Game.TapButton("TornadoBTN");
		Assert.Equal(0, data.TornadoShop);
		Assert.Equal(0, GameControler.BonusTornadoShop);
		Host.Frame(60);
		Assert.False(Game.Text("TornadoBTN_Num").enabled);
		Assert.Equal(-2000, Game.Tex("TornadoBTN").pixelInset.y);
		Assert.Equal(560, Game.Tex("FanBTN").pixelInset.y);
		Assert.Equal(560 - 110 * 1.15f, Game.Tex("TimeBTN").pixelInset.y, 3);
	}

	[Fact]
	public void TouchedFanMakesItsEffectOnTheSurfaceUnderThePlayer()
	{
		Load(1);
		data.FanShop = 5;
		var ice = new GameObject("IceRock");
		ice.AddComponent<BoxCollider>();
		ice.transform.position = new Vector3(4, -3, 0);
		Host.Frame(60);
		Transform player = Scenes.Objects["Player"].transform, piston = Scenes.Objects["PistonLandScape"].transform;
		foreach (string surface in new[] { "Ground", "PistonLandScape", "IceRock" })
		{
			Transform under = surface == "Ground" ? Scenes.Objects["Ground"].transform : surface == "IceRock" ? ice.transform : piston;
			// The player stands at y -1, 0.3 left of the surface's center (x 0 for the Ground).
			// top is the surface's center plus half its height.
			player.position = new Vector3(surface == "Ground" ? 0 : under.position.x - 0.3f, -1, 0);
			float top = under.position.y + under.localScale.y / 2;
			Game.TapButton("FanBTN", true);
			GameObject fx = GameObject.Find("Fan_Fx(Clone)");
			// Expected heights are 0.6 above the Ground's top, 1.2 below the piston's top and 0.25
			// above IceRock's top. For example, a top of -2.5 puts IceRock's effect at -2.25. Only
			// the IceRock effect becomes a child of the surface.
			Assert.Equal(top + (surface == "Ground" ? 0.6f : surface == "IceRock" ? 0.25f : -1.2f), fx.transform.position.y, 3);
			Assert.Equal(1, fx.transform.position.z);
			Assert.Equal(surface == "IceRock" ? ice.transform : null, fx.transform.parent);
			Object.Destroy(fx);
		}
		// FanShop went from 5 to 2 over the three taps; on a mobile platform only one of the next
		// two taps spends a fan, leaving 1.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Game.TapButton("FanBTN", true);
		Game.TapButton("FanBTN");
		Assert.Equal(1, data.FanShop);
	}

	/// <summary>
	/// Level 40 starts with one free time bonus (row "40 001" above), and 150 frames let an Enemy1
	/// copy appear and move.
	/// </summary>
	[Fact]
	public void TimeSlowsTheEnemiesForASecond()
	{
		Load(40);
		Host.Frame(150);
		Rigidbody enemy = GameObject.Find("Enemy1(Clone)").GetComponent<Rigidbody>();
		Assert.True(enemy.velocity.magnitude > 1);
		Game.TapButton("TimeBTN");
		Assert.Equal(0, GameControler.BonusTime);
		// Within 5 frames the enemy has all but stopped. The bonus still shows 50 frames after the
		// tap and has ended by 60.
		Host.Frame(5);
		Assert.True(enemy.velocity.magnitude < 0.01f);
		Host.Frame(45);
		Assert.True(GameControler.TimeBonusShow);
		Host.Frame(10);
		Assert.False(GameControler.TimeBonusShow);
	}

	[Fact]
	public void ButtonsDoNothingInTurboOrInAMenu()
	{
		Load(20);
		data.TornadoShop = 1;
		data.FanShop = 1;
		data.TimeShop = 1;
		Host.Frame(60);
		// The tap spends level 20's free tornado. The shop counts then staying at 1 show that
		// later taps spend nothing while turbo runs.
		Game.TapButton("TornadoBTN", true);
		Assert.Equal("turbo", Musmus.State);
		Game.TapButton("TornadoBTN");
		Game.TapButton("FanBTN", true);
		Game.TapButton("FanBTN");
		Assert.Equal(1, data.TornadoShop);
		Assert.Equal(1, data.FanShop);
		Assert.Null(GameObject.Find("Fan_Fx(Clone)"));

		// Lose is started directly; after 70 frames the menu is up, and both kinds of tap on every
		// button change no shop count and start no time bonus.
		gc.StartCoroutine(gc.Lose());
		Host.Frame(70);
		Assert.True(GameControler.InMenu);
		foreach (string button in new[] { "TornadoBTN", "FanBTN", "TimeBTN" })
		{
			Game.TapButton(button);
			Game.TapButton(button, true);
		}
		Assert.Equal("111", "" + data.TornadoShop + data.FanShop + data.TimeShop);
		Assert.False(GameControler.TimeBonusShow);
	}

	/// <summary>
	/// Two BonusShieldSet calls 600 frames apart stack 2 layers, or 3 with the shop shield. One
	/// layer goes by time within the next 2110 frames and one with each Hendone step. The remaining
	/// layer does not run out in the following 600 frames, so with the shop shield only a second
	/// hit clears it. Health ends at 0, so no hit cost a heart.
	/// </summary>
	[Fact]
	public void ShieldLayersComeOffByTimeAndByHitsWithAndWithoutTheShopShield()
	{
		foreach (bool shop in new[] { false, true })
		{
			Load(1);
			if (shop) data.setItem("ShieldShop", 1);
			Calm();
			GameObject shield = Scenes.Objects["Sheild_Effect"];
			gc.SendMessage("BonusShieldSet");
			Host.Frame(600);
			gc.SendMessage("BonusShieldSet");
			Assert.Equal(shop ? 3 : 2, GameControler.BonusShield);
			Assert.True(shield.GetComponent<Renderer>().enabled && shield.GetComponent<Collider>().enabled);
			Host.Frame(2110);
			Assert.Equal(shop ? 2 : 1, GameControler.BonusShield);
			Game.StepOnHendone();
			Assert.Equal(shop ? 1 : 0, GameControler.BonusShield);
			Assert.Equal(shop, shield.GetComponent<Renderer>().enabled);
			Host.Frame(600);
			Assert.Equal(shop ? 1 : 0, GameControler.BonusShield);
			if (shop) Game.StepOnHendone();
			Assert.False(shield.GetComponent<Renderer>().enabled || shield.GetComponent<Collider>().enabled);
			Assert.Equal(0, GameControler.BonusShield);
			Assert.Equal(0, GameControler.Health);
		}
	}

	/// <summary>
	/// A coin placed at (6, -3.45) is collected within 300 frames while the magnet runs. A second
	/// magnet makes the count 2. The first ends 610 frames later, or 1510 with the shop magnet, and
	/// the effect stays on until the second ends 300 frames after that.
	/// </summary>
	[Fact]
	public void MagnetPullsCoinsAndEndsOnlyWhenTheLastMagnetEnds()
	{
		foreach (bool shop in new[] { false, true })
		{
			Load(1);
			if (shop) data.setItem("MagnetShop", 1);
			Calm();
			Renderer magnet = Scenes.Objects["MagnetEffect"].GetComponent<Renderer>();
			gc.SendMessage("BonusSuckerSet");
			Object.Instantiate(Scenes.Objects["Coin"], new Vector3(6, -3.45f, 0), Quaternion.identity);
			Host.Frame(300);
			Assert.Equal(1, GameControler.LevelCoin);
			gc.SendMessage("BonusSuckerSet");
			Assert.Equal(2, GameControler.BonusSucker);
			Host.Frame(shop ? 1510 : 610);
			Assert.Equal(1, GameControler.BonusSucker);
			Assert.True(magnet.enabled);
			Host.Frame(300);
			Assert.Equal(0, GameControler.BonusSucker);
			Assert.False(magnet.enabled);
		}
	}

	/// <summary>
	/// The friend is active, with renderer and collider on, 20 frames after BonusFriendSet, and
	/// gone 600 frames later.
	/// </summary>
	[Fact]
	public void FriendComesForItsTimeAndGoes()
	{
		Load(1);
		Calm();
		GameObject friend = Scenes.Objects["Friend"];
		gc.SendMessage("BonusFriendSet");
		Host.Frame(20);
		Assert.Equal(1, GameControler.BonusFriend);
		Assert.True(friend.GetComponent<Renderer>().enabled && friend.GetComponent<Collider>().enabled);
		Host.Frame(600);
		Assert.Equal(0, GameControler.BonusFriend);
		Assert.False(friend.GetComponent<Renderer>().enabled || friend.GetComponent<Collider>().enabled);
	}
}
