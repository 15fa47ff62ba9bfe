// CUserInfo: the caps, the boost gauge, the multiplay level, and the start items the ready screen
// lets the player pick.
using Xunit;

[Collection("Rules")]
public class UserInfoRules
{
	public UserInfoRules()
	{
		RulesGame.Up();
	}

	[Fact]
	public void MomDistanceUpgradeStopsAtLevelTen()
	{
		// From level 9, one upgrade reaches 10 and is saved; the next upgrade is refused and the
		// level stays at 10.
		CUserInfo.SetMomDistanceLv(9);

		Assert.True(CUserInfo.UpgradeMomDistanceLv());
		Assert.Equal(10, CUserInfo.GetMomDistanceLv());
		Assert.Equal(10, SecurityPlayerPrefs.GetInt("MomDistanceLv", -1));
		Assert.False(CUserInfo.UpgradeMomDistanceLv());
		Assert.Equal(10, CUserInfo.GetMomDistanceLv());
	}

	[Theory]
	[InlineData(23, 23)]
	[InlineData(24, 0)]
	public void UsingCharacterPastTheRosterReadsAsTheStarter(int nSet, int nRead)
	{
		// Index 23 reads back as set, while index 24 reads back as 0.
		CUserInfo.SetUsingCharacter(nSet);

		Assert.Equal(nRead, CUserInfo.GetUsingCharacter());
	}

	[Fact]
	public void BoostGaugeStaysAtOrAboveZeroAndEmptiesWhenTheBoostStarts()
	{
		CUserInfo.SetBoostGage(40f);
		// 40 - 60 stops at 0 rather than going to -20; adding 70 then gives 70.
		Assert.Equal(0f, CUserInfo.AddBoostGage(-60f));
		Assert.Equal(70f, CUserInfo.AddBoostGage(70f));

		CUserInfo.SetIsBoost(false);
		Assert.Equal(70f, CUserInfo.GetBoostGage());
		CUserInfo.SetIsBoost(true);
		Assert.Equal(0f, CUserInfo.GetBoostGage());
		// The boost is ended again so the static flag does not carry into later tests.
		CUserInfo.SetIsBoost(false);
	}

	[Fact]
	public void MultiplayRacesAtLevelZeroAndKeepsTheChosenMode()
	{
		// Mode 10 is chosen; multiplay reads level 0, leaving multiplay brings back 10, and the
		// saved value stays 10.
		CUserInfo.SetGameLevel(10);

		CUserInfo.SetMultiplayer(true);
		Assert.Equal(0, CUserInfo.GetGameLevel());
		CUserInfo.SetMultiplayer(false);
		Assert.Equal(10, CUserInfo.GetGameLevel());
		Assert.Equal(10, SecurityPlayerPrefs.GetInt("GameLevel", -1));
	}

	[Fact]
	public void StartItemsArePickedOnlyWhileTheCoinsCoverThemAll()
	{
		CUIReadyManager ready = RulesGame.Ready;
		CSystemConfig.SetCoin(40);
		// Prices are 30, 15 and 10 against 40 coins. Items 0 and 2 cost exactly 40, so item 1
		// would go over and is refused.
		ready.SendMessage("InitStartItem");
		Assert.Equal(new[] { "30", "15", "10" }, System.Array.ConvertAll(ready.m_uiLabelItem, l => l.text));

		ready.OnClickStartGameItem(0);
		ready.OnClickStartGameItem(1);
		ready.OnClickStartGameItem(2);
		Assert.True(CUserInfo.IsStartItem(0));
		Assert.False(CUserInfo.IsStartItem(1));
		Assert.True(CUserInfo.IsStartItem(2));
		// The label shows the total of the picked items, 30 + 10 = 40; dropping item 0 leaves 10.
		Assert.Equal("40", ready.m_uiLabelItemCoin.text);

		ready.OnClickStartGameItem(0);
		Assert.False(CUserInfo.IsStartItem(0));
		Assert.Equal("10", ready.m_uiLabelItemCoin.text);
		// Picking items only marks them; the wallet still holds 40.
		Assert.Equal(40, CSystemConfig.GetCoin());
		// InitStartItem is sent again at the end, putting the ready screen back the way the test
		// found it.
		ready.SendMessage("InitStartItem");
	}
}
