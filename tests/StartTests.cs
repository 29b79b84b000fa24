/*
 * Loads level 1 with the game's statics deliberately dirty and checks that the level resets them
 * and shows the saved best score. The test then holds and releases the pointer on the player to
 * turn the wind trigger on and off, and places an Enemy1 so that one heart is lost.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LevelOneStartsBlowsWhileHeldAndTheFlowerCostsAHeart()
	{
		Game.Boot().setLevelScore(1, 1234);
		// Every value is set to 9 or true, so the asserts below prove the level start resets each
		// one.
		GameControler.Score = GameControler.Health = GameControler.Enemys = GameControler.LevelCoin = 9;
		GameControler.GameWin = GameControler.GameLose = GameControler.GeneratFinal = GameControler.InMenu = true;
		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		Assert.Equal(0, GameControler.Score + GameControler.Health + GameControler.Enemys + GameControler.LevelCoin);
		Assert.False(GameControler.GameWin || GameControler.GameLose || GameControler.GeneratFinal || GameControler.InMenu || GameControler.Survival);
		Assert.Equal("1234", Game.Text("BestScore").text);
		Assert.Equal(0, Game.Tex("Heart0").color.a);
		// The level sets a weak downward gravity, and no banner ad is shown.
		Assert.Equal(new Vector3(0, -0.2f, 0), Physics.gravity);
		Assert.False(GameObject.Find("AdManager").GetComponent<AdManager>().Banner.Shown);

		Transform player = GameObject.Find("Player").transform;
		Collider wind = GameObject.Find("Trigger").GetComponent<Collider>();
		Vector2 atPlayer = Scenes.ScreenPoint(player.position);
		Host.MouseDown(atPlayer);
		Host.Frame(30);
		Assert.True(wind.enabled);
		Host.MouseUp(atPlayer);
		Host.Frame();
		// The trigger is on only while the pointer is held.
		Assert.False(wind.enabled);

		Object.Instantiate(Scenes.Objects["Enemy1"], new Vector3(4, -3.5f, 0), Quaternion.identity);
		Host.Frame(150);
		// Health counts hearts lost, so 1 means this enemy cost one heart, and Heart1 shows the
		// off texture.
		Assert.Equal(1, GameControler.Health);
		GameControler gc = GameObject.Find("GameControler").GetComponent<GameControler>();
		Assert.Same(gc.Heart_Off, Game.Tex("Heart1").texture);
	}
}
