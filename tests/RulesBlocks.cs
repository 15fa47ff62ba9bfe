// Snack (block) bonuses: their values, and an upgrade short of blocks; an achievement claim that is
// not due. Neither may clear the title's bubbles.
using Xunit;

/// <summary>
/// The Rules collection runs its tests one at a time, since they all share the static game state
/// built by RulesGame.
/// </summary>
[Collection("Rules")]
public class BlockBonusRules
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test calls Up; only the first call in the
	/// process builds the shared game.
	/// </summary>
	public BlockBonusRules()
	{
		RulesGame.Up();
	}

	[Theory]
	[InlineData(5, 500)]
	[InlineData(12, 1000)]
	public void BonusValueFollowsTheLevelUpToTheMax(int nLevel, int nValue)
	{
		// Bonus 2 is set to each level in turn, and its current value must match: level 5 gives
		// 500 and level 12 gives 1000.
		CBlockBonusInfo.SetBlockBonusLevel(2, nLevel);

		Assert.Equal(nValue, CBlockBonusInfo.GetBlockBonusNowValue(2));
	}

	[Fact]
	public void UpgradeWithoutEnoughBlocksSpendsNothing()
	{
		// All eight block counts are zeroed first, so counts left by earlier tests in the shared
		// prefs cannot change what the upgrade can afford.
		for (int i = 0; i < 8; i++)
		{
			CBlockBonusInfo.SetBlockCnt(i, 0);
		}
		CBlockBonusInfo.SetBlockBonusLevel(0, 2);
		CBlockBonusInfo.SetBlockCnt(0, 4);
		CBlockBonusInfo.SetBlockCnt(1, 3);
		CBlockBonusInfo.SetBlockCnt(2, 2);
		// The snack bubble is switched on so the test can check that the refused upgrade leaves it
		// on.
		RulesGame.Main.m_goSnackBubbleTip.SetActive(true);

		CUIBlockManager block = RulesGame.Block;
		block.Show(0);
		block.OnClickUpgrade(0);

		// The level and all three counts are unchanged, so nothing was spent.
		Assert.Equal(2, CBlockBonusInfo.GetBlockBonusLevel(0));
		Assert.Equal(new[] { 4, 3, 2 }, new[] { CBlockBonusInfo.GetBlockCnt(0), CBlockBonusInfo.GetBlockCnt(1), CBlockBonusInfo.GetBlockCnt(2) });
		Assert.True(RulesGame.Main.m_goSnackBubbleTip.activeSelf);
	}
}

[Collection("Rules")]
public class AchievementRules
{
	public AchievementRules()
	{
		RulesGame.Up();
	}

	// Achievement 6 (coins earned): 500 to reach from level 0; at the last level nothing more is paid.
	[Theory]
	[InlineData(0, 499)]
	[InlineData(5, 40000)]
	public void UnfinishedOrLastLevelClaimPaysNothing(int nLevel, int nValue)
	{
		// Every achievement is zeroed, so achievement 6 is the only one whose state the test sets.
		for (int i = 0; i < Config.GetAchievementCnt(); i++)
		{
			CAchievementsInfo.SetAchievementValue(i, 0);
			CAchievementsInfo.SetAchievementLevel(i, 0);
		}
		CAchievementsInfo.SetAchievementLevel(6, nLevel);
		CAchievementsInfo.SetAchievementValue(6, nValue);
		// Block 6 starts at 0, so any blocks the claim paid out would show as a non-zero count.
		CBlockBonusInfo.SetBlockCnt(6, 0);
		RulesGame.Main.m_goAchievementBubbleTip.SetActive(true);

		CUIAchievementsManager achievements = RulesGame.Achievements;
		achievements.ShowAchievements(0);
		// With 499 of 500 the next level is not reached; at level 5 the claim is for the last
		// level, so it pays nothing.
		achievements.OnClickGetReward(6);

		Assert.Equal(nValue, CAchievementsInfo.GetAchievementValue(6));
		Assert.Equal(nLevel, CAchievementsInfo.GetAchievementLevel(6));
		Assert.Equal(0, CBlockBonusInfo.GetBlockCnt(6));
		Assert.True(RulesGame.Main.m_goAchievementBubbleTip.activeSelf);
	}
}
