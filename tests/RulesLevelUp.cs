// The level-up popup a duplicate gacha character opens: three rolled tiers (normal 82%, lucky 15%,
// ultra 3%) whose bonuses come from CCharactersInfo.GetLevelUpValue, and the one chosen is granted.
using Xunit;

[Collection("Rules")]
public class LevelUpRules
{
	// Speed and damping points, coins back; by NORMAL, LUCKY, ULTRA.
	static readonly int[][] s_nBonus = { new[] { 1, 2, 3 }, new[] { 1, 2, 3 }, new[] { 30, 60, 100 } };

	public LevelUpRules()
	{
		RulesGame.Up();
		RulesGame.LevelUp.gameObject.SetActive(true);
	}

	static int ShownTier(CUIPopupLevelUp popup, int nSlot)
	{
		if (!popup.m_goLucky[nSlot].activeSelf)
		{
			return 0;
		}
		return popup.m_uiLabelLucky[nSlot].text == CLanguageManager.GetLanguage("GachaLevelUpLucky01") ? 2 : 1;
	}

	[Fact]
	public void EachSlotShowsItsStatsBonusForTheRolledTierAtTheTiersOdds()
	{
		CUIPopupLevelUp popup = RulesGame.LevelUp;
		int[] nTierCnt = new int[3];

		for (int n = 0; n < 3000; n++)
		{
			popup.Show(3);
			for (int i = 0; i < 3; i++)
			{
				int nTier = ShownTier(popup, i);
				nTierCnt[nTier]++;
				Assert.Equal(s_nBonus[i][nTier], RulesGame.Number(popup.m_uiLabelBonus[i].text));
			}
		}

		// 9000 rolls: 7380, 1350 and 270 expected.
		Assert.InRange(nTierCnt[1], 1100, 1600);
		Assert.InRange(nTierCnt[2], 150, 400);
	}

	[Fact]
	public void ChosenStatBonusIsTheOneShownAndClosesThePopup()
	{
		CUIPopupLevelUp popup = RulesGame.LevelUp;
		popup.Show(5);
		int nShown = RulesGame.Number(popup.m_uiLabelBonus[0].text);
		int nStat = CCharactersInfo.GetLevelUpStats(5, 0);
		int nCoin = CSystemConfig.GetCoin();

		popup.OnClickLevelUp(0);

		Assert.Equal(nStat + nShown, CCharactersInfo.GetLevelUpStats(5, 0));
		Assert.Equal(nStat + nShown, SecurityPlayerPrefs.GetInt("LevelUpStats000500", -1));
		Assert.Equal(nCoin, CSystemConfig.GetCoin());
		Assert.False(popup.gameObject.activeSelf);
	}
}
