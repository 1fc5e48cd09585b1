using BrainCloud;
using LitJson;
using Xunit;

public class ConfigTests : GameTest
{
	[Fact]
	public void MultiplayerRewardPaysGoldByPlaceAndGemsInAGemsRound()
	{
		MultiplayerGameRewards.goldPerPlayer = 250;
		MultiplayerGameRewards.goldPerGem = 225f;
		MultiplayerGameRewards.minPlayersForGems = 4;

		RewardData first = MultiplayerGameRewards.getRewardForPlace(1, 4, 100, 500, false);
		Assert.Equal(RewardData.RewardType.Money, first.type);
		Assert.Equal(750, first.gold);

		RewardData gems = MultiplayerGameRewards.getRewardForPlace(1, 4, 100, 500, true);
		Assert.Equal(3, gems.gems);
		Assert.Equal(0, gems.gold);

		// Too few players for gems: the gold is paid.
		Assert.Equal(500, MultiplayerGameRewards.getRewardForPlace(1, 3, 100, 500, true).gold);
		// Below the level's required points: nothing.
		Assert.Equal(RewardData.RewardType.None, MultiplayerGameRewards.getRewardForPlace(1, 4, 100, 99, false).type);
	}

	[Fact]
	public void DifficultyRowForALevelTheCatalogueLacksIsSkipped()
	{
		new UnityEngine.GameObject("Levels").AddComponent<Levels>();
		Scenes.FillLevelCatalogue(Levels.Instance);

		// The game has no Garden 1: its row changes nothing and the rows after it still apply.
		DifficultyTestProcessor.processModifiersList(new System.Collections.Generic.List<LevelDifficultyModifier>
		{
			new LevelDifficultyModifier(new LevelParams(PrefsKeys.LevelType.Garden, 1, 0), 1, 2, 3),
			new LevelDifficultyModifier(Scenes.Garden, 10, 20, 30),
		});
		Assert.Equal(20, Levels.Instance.getLevelData(Scenes.Garden).pointsTwoStar);
	}

	[Fact]
	public void StatisticsUpdateSendsTheLocalLeadOverTheCloud()
	{
		BrainCloudWrapper.GetInstance().AuthenticateAnonymous(null, null);
		BrainCloudPlayerStatistics stats = new BrainCloudPlayerStatistics(BrainCloudWrapper.GetBC());
		stats.IncrementPlayerStats("{\"launch_cnt\":7,\"totalLevelsLoaded\":9}", null, null);
		PrefsKeysMain.setLaunchCnt(10);
		PrefsKeysMain.setLevelsLoaded(4);

		CloudPrefsSender.updateStatistics();

		JsonData cloud = null;
		stats.ReadAllPlayerStats(delegate(string json, object cb) { cloud = JsonMapper.ToObject(json)["data"]["statistics"]; }, null);
		Assert.Equal("10", cloud["launch_cnt"].ToString());
		// A counter behind the cloud is not sent (statistics only grow).
		Assert.Equal("9", cloud["totalLevelsLoaded"].ToString());
	}
}
