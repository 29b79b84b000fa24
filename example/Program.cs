using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The host's part: registers the scenes, boots the menu, plays level 1 to its result holding the pointer at the player,
// goes back to the main menu, plays survival to its first medal, then signs a user in and shows the board.
static class Program
{
	static GameDataManager data;

	static void Main()
	{
		Boot();
		PlayLevel1();
		MainMenu();
		Survival();
		Social();
	}

	static void Boot()
	{
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Frame();
		data = GameObject.Find("Startup").GetComponent<GameDataManager>();
		Console.WriteLine("Progress: LevelCount {0}, LevelCountSurvival {1}, TurboShop {2}, TornadoShop {3}, TimeShop {4}, FireShop {5}, FanShop {6}",
			data.LevelCount, data.LevelCountSurvival, data.TurboShop, data.TornadoShop, data.TimeShop, data.FireShop, data.FanShop);
	}

	// Campaign: the wind blows enemies into the balloons until the level ends on its result screen.
	static void PlayLevel1()
	{
		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		Vector2 atPlayer = Scenes.ScreenPoint(GameObject.Find("Player").transform.position);
		Host.MouseDown(atPlayer);
		for (int second = 1; second <= 120 && Time.timeScale > 0; second++)
		{
			Host.Frame(60);
			if (second % 5 == 0 || Time.timeScale == 0)
				Console.WriteLine("{0,3}s: score {1}, hearts lost {2}, enemies {3}, last enemies made {4}, coins picked {5}",
					second, GameControler.Score, GameControler.Health, GameControler.Enemys, GameControler.GeneratFinal, GameControler.LevelCoin);
		}
		Console.WriteLine("{0} screen: score {1}, stars {2}, coins {3}, best score {4}", GameControler.GameWin ? "Win" : GameControler.GameLose ? "Lose" : "No",
			GameControler.Score, data.getLevelMedalStar(1), data.Coins, data.getLevelScore(1));
		Host.MouseUp(atPlayer);
		Host.Frame();
	}

	// The survival level, held at the player until the first medal.
	static void Survival()
	{
		Application.LoadLevel(Scenes.Survival1);
		Host.Frame();
		Vector2 atPlayer = Scenes.ScreenPoint(GameObject.Find("Player").transform.position);
		Host.MouseDown(atPlayer);
		string[] medals = { "BronzeMedal", "SilverMedal", "GoldMedal", "2GoldMedal", "3GoldMedal", "PlatinMedal" };
		string medal = null;
		for (int second = 1; second <= 300 && medal == null && Time.timeScale > 0; second++)
		{
			Host.Frame(60);
			medal = medals.FirstOrDefault(m => GameObject.Find(m).GetComponent<GUITexture>().enabled);
			if (second % 30 == 0 || medal != null)
				Console.WriteLine("Survival {0}: score {1}, hearts lost {2}, enemies {3}", GameObject.Find("Time").GetComponent<GUIText>().text, GameControler.Score, GameControler.Health, GameControler.Enemys);
		}
		Host.MouseUp(atPlayer);
		Host.Frame();
		Console.WriteLine("Survival medal: {0}, saved medal star {1}, survival levels unlocked {2}", medal, data.getLevelMedalStar(1, "survival"), data.LevelCountSurvival);
	}

	// Presses the result screen's main-menu button, then prints the menu's stats.
	static void MainMenu()
	{
		var button = new Vector2(555, 195);
		Host.MouseDown(button);
		Host.MouseUp(button);
		Host.Frame(20);
		State stats = GameObject.Find("State").GetComponent<State>();
		Console.WriteLine("Main menu ({0}, state {1}): stars {2}, bronze {3}, silver {4}, gold {5}, platinum {6}", Application.loadedLevelName, MainMenuControler.State,
			stats.Stars.text, stats.Boronz.text, stats.Silver.text, stats.Gold.text, stats.Platin.text);
	}

	// Ann and three friends, Bob ahead of her on level 1 (sent by his own client): level 1 played to its result,
	// the login button there tapped, and the board the result screen then shows printed.
	static void Social()
	{
		FB.SetUser("100", "Ann");
		string[] friends = { "101", "Bob", "5000", "102", "Cid", "200", "103", "Dan", "" };
		for (int i = 0; i < friends.Length; i += 3)
		{
			FB.AddFriend(friends[i], friends[i + 1]);
			if (friends[i + 2] != "")
				Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, null, new Dictionary<string, string> { { "cmd", "updatemyscore" },
					{ "fbid", friends[i] }, { "mode", "campaign" }, { "level", "1" }, { "score", friends[i + 2] }, { "medal_star", "3" } });
		}
		Time.timeScale = 1; // as the result screens' buttons set it before they load a level
		PlayLevel1();
		Console.WriteLine("Login button shown {0}", Scenes.Objects["LoginBTN"].GetComponent<GUITexture>().enabled);
		Rect login = Scenes.Objects["LoginBTN"].GetComponent<GUITexture>().pixelInset;
		Vector2 atLogin = new Vector2(login.x + login.width / 2, login.y + login.height / 2);
		Host.MouseDown(atLogin);
		Host.Frame();
		Host.MouseUp(atLogin);
		Host.Frame(10);
		FB_Load board = Scenes.Objects["Loading"].GetComponent<FB_Load>();
		Console.WriteLine("Signed in as {0} ({1} friends); the board:", GameDataManager.username, GameDataManager.friends.Count);
		for (int i = 0; i < board.playersNames.Length && board.playersNames[i].enabled; i++)
			Console.WriteLine("  {0}. {1,-4} {2,6}{3}{4}", i + 1, board.playersNames[i].text, board.playersScore[i].text,
				board.playersPic[i].enabled ? ", picture" : "", board.playersNames[i].color.Equals(Color.yellow) ? " (you)" : "");
	}
}
