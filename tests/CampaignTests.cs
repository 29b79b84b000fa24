/*
 * Plays levels through Host input and frames to check the campaign: tap movement, an enemy killed
 * for score and a coin, hearts lost to hazards, and the win and lose screens with their saved
 * stars, scores and coins. Game.Level loads a level and returns its GameDataManager, and
 * Scenes.ScreenPoint turns world positions into tap points. State is read from the static fields
 * of GameControler and Player. The end screens leave Time.timeScale at 0, which ends the play
 * loops, and the tests set it back to 1 before loading the level again.
 */
using UnityEngine;
using Xunit;

public class CampaignTests
{
	/// <summary>
	/// Holds the pointer on the player and runs at most 7200 frames, stopping once an end screen
	/// has frozen time.
	/// </summary>
	static void PlayHeldToTheEnd()
	{
		Host.MouseDown(Scenes.ScreenPoint(GameObject.Find("Player").transform.position));
		for (int f = 0; f < 7200 && Time.timeScale > 0; f++) Host.Frame();
	}

	[Fact]
	public void ATapFarUpJumpsAndATapFarToTheSideDashes()
	{
		Game.Level(1);
		Transform player = GameObject.Find("Player").transform;
		Vector3 start = player.position;
		// A tap 3 up and 0.5 right makes a jump: more than 2 up after 20 frames, and back to the
		// start height, to one decimal place, 240 frames later.
		Game.TapAt(Scenes.ScreenPoint(start + new Vector3(0.5f, 3, 0)));
		Assert.True(Player.PlayerJumpUp);
		Host.Frame(20);
		Assert.True(player.position.y > start.y + 2);
		Host.Frame(240);
		Assert.False(Player.PlayerJumpUp);
		Assert.Equal(start.y, player.position.y, 1);
		float x = player.position.x;
		// A tap 5 to the right at the same height moves the player more than 3.5 in 40 frames.
		Game.TapAt(Scenes.ScreenPoint(new Vector3(x + 5, start.y, 0)));
		Host.Frame(40);
		Assert.True(player.position.x > x + 3.5f);

		Game.TapAt(Scenes.ScreenPoint(player.position + new Vector3(0.5f, 3, 0)));
		Host.Frame(5);
		// During a jump, layers 13 and 19 ignore each other; the Dead message turns their
		// collision back on within a frame.
		Assert.True(Physics.GetIgnoreLayerCollision(13, 19));
		player.SendMessage("Dead");
		Host.Frame();
		Assert.False(Physics.GetIgnoreLayerCollision(13, 19));
	}

	[Fact]
	public void AnEnemyBlownIntoABalloonDiesGivingScoreAndACoin()
	{
		Game.Level(1);
		GameObject.Find("Generator1").SendMessage("GenerateDisable");
		// The pointer is held on the player while an Enemy1 copy is placed at the origin. Within
		// 60 frames the enemy is dead for 100 points and has dropped a coin, which is collected
		// and gone 240 frames later.
		Host.MouseDown(Scenes.ScreenPoint(GameObject.Find("Player").transform.position));
		Object.Instantiate(Scenes.Objects["Enemy1"], new Vector3(0, 0, 0), Quaternion.identity);
		Host.Frame(60);
		Assert.Equal(100, GameControler.Score);
		Assert.Equal(0, GameControler.Enemys);
		Assert.NotNull(GameObject.Find("Coin(Clone)"));
		Host.Frame(240);
		Assert.Equal(1, GameControler.LevelCoin);
		Assert.Null(GameObject.Find("Coin(Clone)"));
	}

	[Fact]
	public void ThreeHitsFromHendonePigAndDamagerKillThePlayer()
	{
		Game.Level(1);
		GameObject.Find("Generator1").SendMessage("GenerateDisable");
		Transform player = GameObject.Find("Player").transform;
		GameObject hazard = GameObject.Find("Hendone");
		Vector3 start = player.position;
		GameControler.Score = 2500;
		// The same hazard is retagged each round; the player stands on it for one frame and steps
		// back for one. Each hit adds 1 to Health and costs 1000 points, floored at 0: 2500, 1500,
		// 500, then 0. The third hit disables the player's collider and loses the game.
		string[] tags = { "Hendone", "Pig", "Damager" };
		for (int i = 0; i < 3; i++)
		{
			hazard.tag = tags[i];
			player.position = hazard.transform.position;
			Host.Frame();
			Assert.Equal(i + 1, GameControler.Health);
			Assert.Equal(new[] { 1500, 500, 0 }[i], GameControler.Score);
			player.position = start;
			Host.Frame();
		}
		Assert.False(player.GetComponent<Collider>().enabled);
		Assert.True(GameControler.GameLose);
	}

	/// <summary>
	/// With a stored best of 100 and 10 coins, the win saves the score as a new record with 2
	/// stars, since the score falls in the second-star range. It shows the second star 130 high and
	/// adds this level's coins to the 10. Sixty frames later time is frozen.
	/// </summary>
	[Fact]
	public void TheLastEnemyGoneShowsTheWinScreenSavesStarsScoreAndCoinsThenFreezesTime()
	{
		var data = Game.Level(2);
		data.setLevelScore(2, 100);
		data.Coins = 10;
		var gc = GameObject.Find("GameControler").GetComponent<GameControler>();
		PlayHeldToTheEnd();
		int score = GameControler.Score;
		Assert.True(GameControler.GameWin && GameControler.GeneratFinal);
		Assert.NotNull(GameObject.Find("GUI_WIN"));
		Assert.Equal(0, GameControler.Enemys);
		Assert.InRange(score, gc.Star2_Score, gc.Star3_Score - 1);
		Assert.Equal(2, data.getLevelMedalStar(2));
		Assert.True(gc.FinalStars[1].GetComponent<GUITexture>().enabled);
		Assert.False(gc.FinalStars[2].GetComponent<GUITexture>().enabled);
		Assert.Equal(130, gc.FinalStars[1].GetComponent<GUITexture>().pixelInset.height);
		Assert.Equal(score, data.getLevelScore(2));
		Assert.Equal("" + score, Game.Text("FinalScore").text);
		Assert.True(gc.NewRecord.GetComponent<GUITexture>().enabled);
		int levelCoins = int.Parse(Game.Text("CoinNum").text);
		Assert.True(levelCoins > 0);
		Assert.Equal(10 + levelCoins, data.Coins);
		Assert.True(GameObject.Find("AdManager").GetComponent<AdManager>().Banner.Shown);
		Host.Frame(60);
		Assert.Equal(0, Time.timeScale);

		// With a stored best of 5000, the next win keeps it and shows it as the high score with no
		// new record, but still adds the coins.
		data.setLevelScore(2, 5000);
		int coins = data.Coins;
		Time.timeScale = 1;
		Application.LoadLevel(2);
		gc = GameObject.Find("GameControler").GetComponent<GameControler>();
		foreach (string g in new[] { "Generator1", "Generator2" }) GameObject.Find(g).SendMessage("GenerateDisable");
		GameObject.Find("Generator2").SendMessage("GenerateEnable", 1);
		PlayHeldToTheEnd();
		Assert.True(GameControler.GameWin);
		Assert.Equal(5000, data.getLevelScore(2));
		Assert.Equal("5000", Game.Text("FinalHighScore").text);
		Assert.False(gc.NewRecord.GetComponent<GUITexture>().enabled);
		Assert.Equal(coins + int.Parse(Game.Text("CoinNum").text), data.Coins);

		// With all generators off, GeneratFinal forced and the score at Star3_Score, the level
		// ends within 600 frames with 3 stars saved and Star2 shown.
		Time.timeScale = 1;
		Application.LoadLevel(2);
		Host.Frame();
		foreach (Generator g in Object.FindObjectsOfType(typeof(Generator))) g.SendMessage("GenerateDisable");
		GameControler.GeneratFinal = true;
		GameControler.Score = gc.Star3_Score;
		Host.Frame(600);
		Assert.True(GameObject.Find("Star2").GetComponent<GUITexture>().enabled);
		Assert.Equal(3, data.getLevelMedalStar(2));
	}

	[Fact]
	public void ThreeHeartsLostShowTheLoseScreenWithTheCoinsAndFreezeTime()
	{
		// Left alone, level 1 runs until three hearts are lost. The lose screen shows the stored
		// 40 coins as " 40", and the player is disabled.
		var data = Game.Level(1);
		data.Coins = 40;
		for (int f = 0; f < 7200 && Time.timeScale > 0; f++) Host.Frame();
		Assert.True(GameControler.GameLose);
		Assert.False(GameControler.GameWin);
		Assert.Equal(3, GameControler.Health);
		Assert.NotNull(GameObject.Find("GUI_Lose"));
		Assert.Null(GameObject.Find("GUI_WIN"));
		Assert.Equal(" 40", Game.Text("CoinNumL").text);
		Assert.True(Player.PlayerDisable);
		Assert.True(GameObject.Find("AdManager").GetComponent<AdManager>().Banner.Shown);
		Assert.Equal(0, Time.timeScale);
	}
}
