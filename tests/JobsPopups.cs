// Jobs of the title's popups, each played through the start program: a prefs file, a command
// script, and what the game prints.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

public class PopupJobs
{
	// Next page, unlock (300) and the three upgrades (120 + 25 + 25) pay coins and raise the
	// prices; the character-bonus board opens.
	[Fact]
	public void Upgrade_UnlockAndUpgradesPayCoins()
	{
		string[] s = Shows(Run("tap 4\ntap 12\nshow\ntap 14\ntap 15 0\ntap 15 1\ntap 15 2\nwait 3\nshow\ntap 73 0\nshow\n", Title + "Coin\t5000\n"));

		Assert.Equal("300", Last(s[0], "UIUpgrade/m_goUnlock/m_uiLabelUnlockPrice"));
		Assert.Equal("4530", Last(s[1], "UITop/Coin"));
		Assert.Equal("240", Last(s[1], "UIUpgrade/m_uiLabelMomDistnaceLvPrice"));
		Assert.Equal("Character Bonus", Last(s[2], "UIUpgrade/m_goBoardExDialog/m_uiLabelDialogTitle"));
	}

	// The option line and the unlock price follow the page: Captain Joe's lives, none for Tommy,
	// Skater Sid's slow motion and price after Dino Dan's lives and price.
	[Fact]
	public void Upgrade_OptionLineAndPriceFollowThePage()
	{
		string[] s = Shows(Run("tap 4\ntap 11\nshow\ntap 12\nshow\ntap 11\ntap 11\ntap 11\ntap 11\nshow\n"));

		Assert.Equal("Lives + 2", Last(s[0], "UIUpgrade/m_goOption/m_uiLabelOption"));
		Assert.Null(Last(s[1], "UIUpgrade/m_goOption/m_uiLabelOption"));
		Assert.Equal("Slow motion", Last(s[2], "UIUpgrade/m_goOption/m_uiLabelOption"));
		Assert.Equal("3000", Last(s[2], "UIUpgrade/m_goUnlock/m_uiLabelUnlockPrice"));
	}

	// A locked character is tried after a rewarded video: the run is played with it.
	[Fact]
	public void Upgrade_LockedCharacterIsTriedAfterAVideo()
	{
		string o = Run("tap 4\ntap 12\ntap 16\npress\nwait 2\nrelease\nwait 20\nshow\n");

		Assert.Contains("[Ads] rewarded video finished", o);
		Assert.Equal("Character01_pain", Last(o, "UIGameOver/m_goPain/m_uiSpritePain"));
	}

	// With three characters the first character bonus can be bought, once, for its 80 coins.
	[Fact]
	public void Upgrade_CharacterBonusIsBoughtOnce()
	{
		string o = Run("tap 4\ntap 73 0\ntap 75 0\ntap 75 0\nshow\n", Title + "Coin\t100\nCharacterLock0001\t0\nCharacterLock0002\t0\n");

		Assert.Equal("20", Last(o, "UITop/Coin"));
		Assert.Contains("[Host] no button 75 0", o);
		Assert.DoesNotContain("m_uiLabelCBCoin[0]", Shows(o)[0]);
	}

	// Six products with coins and prices; a purchase answers unpaid and gives nothing.
	[Fact]
	public void Shop_PurchaseAnswersUnpaid()
	{
		string o = Run("tap 3\nshow\ntap 26 2\nwait 3\nshow\n");
		string[] s = Shows(o);

		Assert.Equal(6, Regex.Matches(s[0], @"^label UIShop/m_uiLabelCash\[\d\]: \$\d+\.\d\d$", RegexOptions.Multiline).Count);
		Assert.Contains("[Store] coin_002 $3.99 not paid", o);
		Assert.Equal("0", Last(s[1], "UITop/Coin"));
		Assert.DoesNotContain("m_uiLabelWebPrize", s[0]);
	}

	// The video pays 20 and starts the wait; each link opens its page and pays 100, in order.
	[Fact]
	public void Free_VideoAndLinksPayCoins()
	{
		string o = Run("tap 5\ntap 6\nwait 3\nshow\ntap 7\nwait 3\ntap 7\nwait 3\nshow\n");
		string[] s = Shows(o);
		string[] urls = o.Split('\n').Where(l => l.StartsWith("[OpenURL]")).ToArray();

		Assert.Equal("20", Last(s[0], "UITop/Coin"));
		Assert.Equal("4", Last(s[0], "UIFree/m_goWaitAds/m_uiLabelMin"));
		Assert.Equal(2, urls.Distinct().Count());
		Assert.Equal("220", Last(s[1], "UITop/Coin"));
	}

	// A draw costs 100, unlocks a new character and counts for the draws' achievement.
	[Fact]
	public void Gacha_DrawUnlocksANewCharacter()
	{
		string o = Run("tap 27\ntap 28\nwait 4\nshow\ntap 47\nshow\n", Title + "Coin\t5000\n");
		string[] s = Shows(o);

		Assert.Contains("[Sound] m_acGachaNew", o);
		Assert.Equal("4900", Last(s[0], "UITop/Coin"));
		Assert.NotNull(Last(s[0], "UIPopupGacha/m_goTxtNew"));
		Assert.Equal("1 / 5", Last(s[1], "UIAchievements/m_uiLabelAchievementData[7]"));
	}

	// With every character owned a draw is a duplicate: the level-up popup, LUCKY only on a
	// lucky roll; choosing the coin bonus pays it back.
	[Fact]
	public void Gacha_DuplicateOpensLevelUpAndPaysTheChosenBonus()
	{
		string owned = string.Concat(Enumerable.Range(0, 24).Select(i => "CharacterLock" + i.ToString("0000") + "\t0\n"));
		string[] s = Shows(Run("tap 27\ntap 28\nwait 4\nshow\ntap 40 2\nwait 3\nshow\n", Title + "Coin\t5000\n" + owned));
		int nBack = int.Parse(Regex.Match(Last(s[0], "UIPopupLevelUp/m_uiLabelBonus[2]"), @"\d+").Value);

		Assert.Equal("Level Up!", Last(s[0], "UIPopupLevelUp/m_uiLabelTitle"));
		Assert.Equal(nBack == 30, Last(s[0], "UIPopupLevelUp/m_goLucky[2]/m_uiLabelLucky[2]") == null);
		Assert.Equal(4900 + nBack, LastInt(s[1], "UITop/Coin"));
		Assert.DoesNotContain("UIPopupLevelUp", s[1]);
	}

	// An upgrade spends the blocks it needs and raises the bonus.
	[Fact]
	public void Blocks_UpgradeSpendsBlocks()
	{
		string[] s = Shows(Run("tap 43\nshow\ntap 45 0\nshow\n", Title + "BlockCnt00\t3\nBlockCnt01\t3\nBlockCnt02\t3\n"));

		Assert.Equal("0 -> 1", Last(s[0], "UIBlock/m_goBlockBonus[0]/m_uiLabelBlockValue[0]"));
		Assert.Equal("1 -> 2", Last(s[1], "UIBlock/m_goBlockBonus[0]/m_uiLabelBlockValue[0]"));
		Assert.Equal("2", Last(s[1], "UIBlock/m_uiLabelCount[0]"));
	}

	// The head-start bonus acts in the run: it starts with its points.
	[Fact]
	public void Blocks_HeadStartActsInTheRun()
	{
		string o = Run("tap 10\nshow\n", Title + "BlockBonus002\t1\n");

		Assert.Equal("100", Last(o, "UICommonInGame/m_uiLabelScore"));
	}

	// The tenth boost finishes its achievement: the title bubble shows; the claim pays blocks.
	[Fact]
	public void Achievements_BoostsCountAndTheClaimPaysBlocks()
	{
		string[] s = Shows(Run("tap 10\npress\nwait 8\nrelease\nwait 20\ntap 13\nshow\ntap 47\nshow\ntap 48 5\nshow\ntap 43\nshow\n", Title + "AchievementValue005\t9\n"));

		Assert.NotNull(Last(s[0], "UIMain/m_goAchievementBubbleTip"));
		Assert.Equal("10 / 10", Last(s[1], "UIAchievements/m_uiLabelAchievementData[5]"));
		Assert.Null(Last(s[2], "UIMain/m_goAchievementBubbleTip"));
		Assert.NotEqual("0", Last(s[3], "UIBlock/m_uiLabelCount[5]"));
	}

	// The collector counts the owned characters; the last page shows only its 6; picking one
	// shows it in the upgrade popup.
	[Fact]
	public void Collector_PickShowsTheCharacter()
	{
		string[] s = Shows(Run("tap 4\ntap 52\ntap 53 1\ntap 53 1\nshow\ntap 53 0\ntap 53 0\ntap 54 3\nshow\n", Title + "CharacterLock0003\t0\n"));

		Assert.Equal("2 / 24", Last(s[0], "UIPopupCollect/m_uiLabelProgress"));
		Assert.Equal(6, s[0].Split('\n').Count(l => l.Contains("/m_uiSpriteCharacter[")));
		Assert.Equal("icon_player_0003", Last(s[1], "UIUpgrade/m_uiSpriteImage"));
		Assert.DoesNotContain("UIPopupCollect", s[1]);
	}
}
