/*
 * Plays a level until it is lost, then drives the bank, shop, skip and LikeUs buttons by taps,
 * checking coins, stock, texts, store requests and level progress. Proxy runs once at load and
 * points plain http requests at a local port held in Port.
 * LikeUsGivesCoinsOnceWhenTheCheckSucceeds opens a listener on that port only for the check meant
 * to succeed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// LikeUs checks a fixed outside URL: every plain http request of the test process goes to this machine's port
	// instead (closed unless a test listens), set before any request; this machine's own addresses stay direct.
	static int Port;

	/// <summary>
	/// A module initializer runs once when the test assembly loads, before any test makes a
	/// request.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Proxy()
	{
		// Port 0 lets the system pick a free port. The listener is stopped right away, so the port
		// refuses connections until a test listens.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		Port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
		Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
	}

	// Plays the level untouched until it is lost and time is frozen.
	static GameDataManager Lose(int level)
	{
		Application.LoadLevel(level);
		// Stops once the loss freezes time, with a cap of 3600 frames.
		for (int i = 0; i < 3600 && Time.timeScale > 0; i++) Host.Frame();
		return GameObject.Find("Startup").GetComponent<GameDataManager>();
	}

	// The shop's buttons act after their ten-frame press animation.
	static void Tap(string button)
	{
		Game.TapButton(button);
		// 11 frames, one more than the animation, so the button's action has run.
		Host.Frame(11);
	}

	[Fact]
	public void BuyPowerTradesCoinsForStockUnderTheLimit()
	{
		Game.Boot();
		var data = Lose(Scenes.Level1);
		data.Coins = 10100;
		Tap("IGM_Bank");
		Tap("BuyTimeShop");
		// 10100 coins buy 15 time stock for 5000, leaving 5100. From 50 stock, a buy is still
		// allowed and reaches 65, leaving 100.
		Assert.Equal(15, data.TimeShop);
		Assert.Equal(5100, data.Coins);
		Assert.Equal("5100", Game.Text("ShopCoins").text);
		Assert.Equal("15/60", Game.Text("TimeShopLimit").text);
		data.TimeShop = 50;
		Tap("BuyTimeShop");
		Assert.Equal(65, data.TimeShop);
		Assert.Equal(100, data.Coins);
		data.Coins = 5000;
		Tap("BuyTimeShop");
		// At 65 stock, which is over the 60 limit, nothing is bought.
		Assert.Equal(65, data.TimeShop);
		Assert.Equal(5000, data.Coins);
		data.Coins = 4999;
		data.TimeShop = 0;
		Tap("BuyTimeShop");
		Assert.Equal(0, data.TimeShop);
		Assert.Equal(4999, data.Coins);
		// Too few coins shows NoCoin, which blinks: off after 40 frames, on again 40 later.
		Assert.True(Game.Tex("NoCoin").enabled);
		Host.Frame(40);
		Assert.False(Game.Tex("NoCoin").enabled);
		Host.Frame(40);
		Assert.True(Game.Tex("NoCoin").enabled);
	}

	[Fact]
	public void CoinPacksAskTheStoreAndGiveNothingUnpaid()
	{
		Game.Boot();
		var data = Lose(Scenes.Level1);
		data.Coins = 300;
		Tap("IGM_Bank");
		for (int i = 1; i <= 4; i++) Tap("Pack" + i);
		// With ShopType 5 the fifth tap sends no store request; only four names are recorded.
		Scenes.Objects["Pack1"].GetComponent<GOTo_Shop>().ShopType = 5;
		Tap("Pack1");
		Assert.Equal(new[] { "coins_pack_1", "coins_pack_2", "coins_pack_3", "coins_pack_4" }, StoreInventory.PurchaseRequests);
		// No purchase completes, so coins and their text stay at 300.
		Assert.Equal(300, data.Coins);
		Assert.Equal("300", Game.Text("ShopCoins").text);
	}

	[Fact]
	public void BankSlidesInWhileFrozenAndOpensTheShop()
	{
		Game.Boot();
		Lose(Scenes.Level1);
		GUITexture bank = Game.Tex("IGM_Bank");
		float x = bank.pixelInset.x;
		Assert.InRange(x, 700, 799);
		Host.Frame(10);
		// The button slides left by 70 to 90 pixels in 10 frames and stops at 380, while timeScale
		// stays 0.
		Assert.InRange(bank.pixelInset.x, x - 90, x - 70);
		Host.Frame(60);
		Assert.Equal(380, bank.pixelInset.x);
		Assert.Equal(0, Time.timeScale);
		Game.Tex("NoCoin").enabled = true;
		Tap("IGM_Bank");
		// Opening the shop hides the lose backdrop and NoCoin and shows the packs.
		Assert.False(Game.Tex("LoseBack").enabled);
		Assert.True(Scenes.Objects["Pack4"].activeSelf);
		Assert.False(Game.Tex("NoCoin").enabled);

		Game.Boot();
		// In survival mode the shop hides the survival backdrop and the final score instead.
		Lose(Scenes.Survival1);
		Tap("IGM_Bank");
		Assert.False(Game.Tex("SurvivalBack").enabled);
		Assert.False(Scenes.Objects["FinalScore"].GetComponent<GUIText>().enabled);
		Assert.True(Scenes.Objects["BuyFanShop"].activeSelf);
	}

	[Fact]
	public void SkipBuysTheLevelForFiveThousandCoins()
	{
		var data = Game.Boot();
		Lose(Scenes.Level1);
		data.Coins = 4999;
		Tap("IGM_Skip");
		// Too few coins opens the shop with NoCoin and keeps the level unchanged and unscored.
		Assert.True(Scenes.Objects["BuyFanShop"].activeSelf);
		Assert.True(Game.Tex("NoCoin").enabled);
		Assert.Equal(Scenes.Level1, Application.loadedLevel);
		Assert.Equal(0, data.getLevelScore(1));
		data.Coins = 5200;
		Tap("IGM_Skip");
		Assert.Equal(Scenes.Level2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		// The skip records level 1 as 1000 points with 1 star and takes 5000 coins: 5200 − 5000 =
		// 200.
		Assert.Equal(1000, data.getLevelScore(1));
		Assert.Equal(1, data.getLevelMedalStar(1));
		Assert.Equal(200, data.Coins);
		Lose(Scenes.Level1);
		// After the skip, losing level 1 again leaves the skip button hidden.
		Assert.False(Game.Tex("IGM_Skip").enabled);
	}

	[Fact]
	public void LikeUsGivesCoinsOnceWhenTheCheckSucceeds()
	{
		var data = Game.Boot();
		data.Coins = 10;
		var like = GameObject.Find("LikeUs");
		var output = new StringWriter();
		TextWriter stdout = Console.Out;
		// Console output is captured so the test can read the check's printed answers and the
		// OpenURL calls.
		Console.SetOut(output);
		try
		{
			// Nothing listens on Port yet, so the proxied request fails and gives neither coins
			// nor the saved flag.
			TapLikeUs(like, output, "No Connection");
			Assert.Equal(10, data.Coins);
			Assert.Equal(0, PlayerPrefs.GetInt("LikeUs"));
			var server = new TcpListener(IPAddress.Loopback, Port);
			server.Start();
			System.Threading.Tasks.Task.Run(() =>
			{
				using (TcpClient c = server.AcceptTcpClient())
				using (NetworkStream s = c.GetStream())
				{
					var request = new StreamReader(s);
					// The request is read up to the blank line that ends its headers, then one 200
					// answer is sent and the connection closed.
					while (request.ReadLine() != "") { }
					byte[] ok = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
					s.Write(ok, 0, ok.Length);
				}
			});
			TapLikeUs(like, output, "Connected");
			// A third tap with the reward already given must send no request: Pending stays false.
			TapLikeUs(like, output, null);
			Assert.False(server.Pending());
			server.Stop();
		}
		finally { Console.SetOut(stdout); }
		Assert.Equal(1010, data.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("LikeUs"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), like.GetComponent<Renderer>().material.color);
		// Each of the three taps opens the page once.
		Assert.Equal(3, output.ToString().Split("OpenURL https://games.example/like").Length - 1);
	}

	// Taps the button and runs frames until the check prints its answer (or, with none expected, for a second).
	static void TapLikeUs(GameObject like, StringWriter output, string answer)
	{
		Vector2 p = Scenes.ScreenPoint(like.transform.position);
		int before = output.ToString().Length;
		Game.TapAt(p);
		// With an answer expected, frames run until output written after the tap contains it, up
		// to 500. With none expected, 60 frames run.
		for (int i = 0; i < 500 && (answer == null ? i < 60 : !output.ToString().Substring(before).Contains(answer)); i++)
		{
			Host.Frame();
			// The short sleep lets the request running off the main thread make progress between
			// frames.
			Thread.Sleep(10);
		}
	}
}
