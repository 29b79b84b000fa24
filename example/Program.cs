using System;
using System.Linq;
using UnityEngine;

// The host's part: registers the scenes, boots the menu, then plays level 1 holding the pointer at the player.
static class Program
{
	static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Frame();
		var data = GameObject.Find("Startup").GetComponent<GameDataManager>();
		Console.WriteLine("Progress: LevelCount {0}, LevelCountSurvival {1}, TurboShop {2}, TornadoShop {3}, TimeShop {4}, FireShop {5}, FanShop {6}",
			data.LevelCount, data.LevelCountSurvival, data.TurboShop, data.TornadoShop, data.TimeShop, data.FireShop, data.FanShop);

		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		Vector2 atPlayer = Scenes.ScreenPoint(GameObject.Find("Player").transform.position);
		Host.MouseDown(atPlayer);
		int second = 0;
		while (second < 120 && Time.timeScale > 0)
		{
			Host.Frame(60);
			if (++second % 5 == 0) PrintState(second);
		}
		PrintState(second);
		if (GameControler.GameWin)
			Console.WriteLine("Win screen: score {0}, stars {1}, level coins {2}, coins {3}, best score {4}",
				GameObject.Find("FinalScore").GetComponent<GUIText>().text, data.getLevelMedalStar(1), GameControler.LevelCoin, data.Coins, data.getLevelScore(1));
		Host.MouseUp(atPlayer);
		Host.Frame();
		Survival(data);
	}

	// The survival level, held at the player until the first medal.
	static void Survival(GameDataManager data)
	{
		Time.timeScale = 1;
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

	static void PrintState(int second)
	{
		Console.WriteLine("{0,3}s: score {1}, hearts lost {2}, enemies {3}, last enemies made {4}, win {5}, lose {6}, coins {7}",
			second, GameControler.Score, GameControler.Health, GameControler.Enemys, GameControler.GeneratFinal, GameControler.GameWin, GameControler.GameLose, GameControler.LevelCoin);
	}
}
