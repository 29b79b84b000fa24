using System;
using UnityEngine;

// The host's part: registers the scenes, boots the menu, then plays level 1 holding the pointer at the player.
static class Program
{
	static GameDataManager data;

	static void Main()
	{
		Boot();
		PlayLevel1();
		MainMenu();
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
}
