// Snack (block) bonuses: their values, the blocks an upgrade needs and spends; and the achievement
// claim that pays blocks. Both update the title's bubbles.
using Xunit;

[Collection("Rules")]
public class BlockBonusRules
{
	public BlockBonusRules()
	{
		RulesGame.Up();
	}

	[Theory]
	[InlineData(5, 500)]
	[InlineData(12, 1000)]
	public void BonusValueFollowsTheLevelUpToTheMax(int nLevel, int nValue)
	{
		CBlockBonusInfo.SetBlockBonusLevel(2, nLevel);

		Assert.Equal(nValue, CBlockBonusInfo.GetBlockBonusNowValue(2));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void UpgradeSpendsLevelPlusOneOfEachNeededBlock(bool bEnough)
	{
		for (int i = 0; i < 8; i++)
		{
			CBlockBonusInfo.SetBlockCnt(i, 0);
		}
		CBlockBonusInfo.SetBlockBonusLevel(0, 2);
		CBlockBonusInfo.SetBlockCnt(0, 4);
		CBlockBonusInfo.SetBlockCnt(1, 3);
		CBlockBonusInfo.SetBlockCnt(2, bEnough ? 3 : 2);
		RulesGame.Main.m_goSnackBubbleTip.SetActive(true);

		CUIBlockManager block = RulesGame.Block;
		block.Show(0);
		Assert.Equal("2 -> 3", block.m_uiLabelBlockValue[0].text);
		Assert.Equal("3", block.m_goFoodCnt[2].GetComponent<UILabel>().text);
		block.OnClickUpgrade(0);

		if (bEnough)
		{
			Assert.Equal(3, CBlockBonusInfo.GetBlockBonusLevel(0));
			Assert.Equal(3, SecurityPlayerPrefs.GetInt("BlockBonus000", -1));
			Assert.Equal(new[] { 1, 0, 0 }, new[] { CBlockBonusInfo.GetBlockCnt(0), CBlockBonusInfo.GetBlockCnt(1), CBlockBonusInfo.GetBlockCnt(2) });
			Assert.Equal("3 -> 4", block.m_uiLabelBlockValue[0].text);
			Assert.Equal("4", block.m_goFoodCnt[2].GetComponent<UILabel>().text);
			Assert.False(RulesGame.Main.m_goSnackBubbleTip.activeSelf);
		}
		else
		{
			Assert.Equal(2, CBlockBonusInfo.GetBlockBonusLevel(0));
			Assert.Equal(new[] { 4, 3, 2 }, new[] { CBlockBonusInfo.GetBlockCnt(0), CBlockBonusInfo.GetBlockCnt(1), CBlockBonusInfo.GetBlockCnt(2) });
			Assert.True(RulesGame.Main.m_goSnackBubbleTip.activeSelf);
		}
	}
}

[Collection("Rules")]
public class AchievementRules
{
	public AchievementRules()
	{
		RulesGame.Up();
	}

	// Achievement 6 (coins earned): 500 to reach from level 0, then 2000; pays 3 blocks of type 6.
	[Theory]
	[InlineData(0, 650, true)]
	[InlineData(0, 499, false)]
	[InlineData(5, 40000, false)]
	public void ClaimKeepsTheSurplusLevelsUpAndPaysBlocks(int nLevel, int nValue, bool bPaid)
	{
		for (int i = 0; i < Config.GetAchievementCnt(); i++)
		{
			CAchievementsInfo.SetAchievementValue(i, 0);
			CAchievementsInfo.SetAchievementLevel(i, 0);
		}
		CAchievementsInfo.SetAchievementLevel(6, nLevel);
		CAchievementsInfo.SetAchievementValue(6, nValue);
		CBlockBonusInfo.SetBlockCnt(6, 0);
		RulesGame.Main.m_goAchievementBubbleTip.SetActive(true);

		CUIAchievementsManager achievements = RulesGame.Achievements;
		achievements.ShowAchievements(0);
		achievements.OnClickGetReward(6);

		if (bPaid)
		{
			Assert.Equal(150, CAchievementsInfo.GetAchievementValue(6));
			Assert.Equal(1, CAchievementsInfo.GetAchievementLevel(6));
			Assert.Equal(3, CBlockBonusInfo.GetBlockCnt(6));
			Assert.Equal("150 / 2000", achievements.m_uiLabelAchievementData[6].text);
			Assert.False(RulesGame.Main.m_goAchievementBubbleTip.activeSelf);
		}
		else
		{
			Assert.Equal(nValue, CAchievementsInfo.GetAchievementValue(6));
			Assert.Equal(nLevel, CAchievementsInfo.GetAchievementLevel(6));
			Assert.Equal(0, CBlockBonusInfo.GetBlockCnt(6));
			Assert.True(RulesGame.Main.m_goAchievementBubbleTip.activeSelf);
		}
	}
}
