/*
 * Checks GameDataManager's saved progress: a level's score and stars change only when the new
 * value is higher, levels unlock from campaign scores and survival medals, item names match in any
 * case, and a new manager reads what an earlier one saved.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ScoresAndStarsAreKeptOnlyWhenHigher()
	{
		var data = Game.Boot();
		data.setLevelScore(3, 2500, "campaign");
		data.setLevelScore(3, 1200, "campaign");
		data.setLevelCampaignStar(3, 2);
		data.setLevelCampaignStar(3, 1);
		Assert.Equal(2500, data.getLevelScore(3));
		Assert.Equal(2, data.getLevelMedalStar(3));
	}

	[Fact]
	public void LevelsUnlockByScoreAndBySurvivalMedal()
	{
		var data = Game.Boot();
		// Only the first campaign and survival level start unlocked.
		Assert.Equal(1, data.LevelCount);
		Assert.Equal(1, data.LevelCountSurvival);
		data.setLevelScore(1, 100, "campaign");
		data.setLevelScore(3, 100, "campaign");
		data.setLevelScore(1, 9000, "survival");
		// Scoring level 3 does not skip ahead, and a survival score alone unlocks no survival
		// level.
		Assert.Equal(2, data.LevelCount);
		Assert.Equal(1, data.LevelCountSurvival);
		data.setSurvivalMedal(1, 1);
		Assert.Equal(2, data.LevelCountSurvival);
	}

	[Fact]
	public void ItemsAreSetAndReadByLowerCasedName()
	{
		var data = Game.Boot();
		data.setItem("ShieldShop", 2);
		Assert.Equal(2, data.getItem("shieldshop"));
		Assert.Equal(2, data.getItem("SHIELDSHOP"));
		Assert.Equal(0, data.getItem("MagnetShop"));
	}

	[Fact]
	public void ASecondManagerReadsWhatTheFirstSaved()
	{
		var data = Game.Boot();
		data.setLevelScore(2, 4200, "campaign");
		data.TimeShop = 3;
		// Destroy takes effect after the next frame, so the new Startup manager starts alone and
		// must read the stored values.
		Object.Destroy(data.gameObject);
		Host.Frame();
		var again = new GameObject("Startup").AddComponent<GameDataManager>();
		Assert.Equal(4200, again.getLevelScore(2));
		Assert.Equal(3, again.TimeShop);
	}
}
