// Jobs of the title screen, each played through the start program: a prefs file, a command
// script, and what the game prints.
using System.Linq;
using Xunit;
using static HostRun;

public class TitleJobs
{
	// The first launch plays the intro cartoon (its voices) before the title; a later launch
	// with the same prefs shows the title at once.
	[Fact]
	public void Launch_FirstPlaysTheIntroThenLaterOnesLoadAtOnce()
	{
		string file = NewPrefs();
		string first = Run("wait 25\nshow\n", string.Empty, file);
		string second = Run("show\n", null, file);

		string[] voices = first.Split('\n').Where(l => l.StartsWith("[Sound] m_acVoice")).ToArray();
		Assert.Equal(Enumerable.Range(0, 6).Select(i => "[Sound] m_acVoice[" + i + "]"), voices);
		Assert.Equal("EASY", Last(Shows(first)[0], "UIMain/m_uiLabelGameLevel"));
		Assert.DoesNotContain("m_acVoice", second);
		Assert.Equal("EASY", Last(Shows(second)[0], "UIMain/m_uiLabelGameLevel"));
	}

	// Signed in before: the launch shows the loading tip while Google Play answers, then the ranks.
	[Fact]
	public void Launch_SignsInWhenItWasOnBefore()
	{
		string[] s = Shows(Run("show\nwait 1.5\nshow\n", Title + "GamePlayLogin\t1\n"));

		Assert.Equal("Mom is putting on her shoes...", Last(s[0], "UIMain/m_uiLabelRankingTip"));
		Assert.Equal("0", Last(s[1], "UIMain/m_goRankBoard/m_uiLabelRank[0]"));
	}

	// The web-login screen shows its message and growing dots until the sign-in's answer.
	[Fact]
	public void WebLogin_ShownWhileTheSignInWaits()
	{
		string[] s = Shows(Run("tap 25\nshow\nwait 0.5\nshow\nwait 1\nshow\n"));

		Assert.Equal("Signing in to Google Play", Last(s[0], "UIWebLogin/m_uiLabelMsg"));
		Assert.Equal(".", Last(s[0], "UIWebLogin/m_uiLabelLoading"));
		Assert.Equal("..", Last(s[1], "UIWebLogin/m_uiLabelLoading"));
		Assert.DoesNotContain("UIWebLogin", s[2]);
	}

	// Arcade chosen in the mode popup (51 10): its title, its own best (not the easy one), a fixed
	// speed (a speed upgrade changes nothing) and no extra lives.
	[Fact]
	public void Mode_ArcadeHasItsTitleOwnBestFixedSpeedAndNoLives()
	{
		const string Script = "tap 18\nshow\ntap 51 10\nshow\ntap 10\npress\nwait 1\nshow\nwait 2\nrelease\nwait 20\nshow\n";
		string[] s = Shows(Run(Script, Title + "BestScoreEasy\t9999\nCharacterSpeedLv0000\t10\nCharacterOption0000_003\t2\n"));
		int nScore = LastInt(s[3], "UIGameOver/m_goScores/m_uiScore");

		Assert.Equal("ARCADE", Last(s[0], "UIPopupMode/m_uiLabelArcadeTitle"));
		Assert.Equal("ARCADE", Last(s[1], "UIMain/m_uiLabelGameLevel"));
		Assert.Equal("0", Last(s[2], "UICommonInGame/m_uiLabelBest"));
		Assert.Null(Last(s[2], "UIInGame/m_goLife[0]"));
		Assert.Null(Last(s[2], "UIInGame/m_goLife[1]"));
		Assert.InRange(nScore, 1, 9998);
		Assert.Equal(nScore, LastInt(s[3], "UIGameOver/m_goScores/m_uiBest"));
		Assert.Equal(LastInt(Shows(Run(Script))[3], "UIGameOver/m_goScores/m_uiScore"), nScore);
	}

	// The mom runs slower in EASY than in NORMAL: the same run leaves her farther behind.
	[Fact]
	public void Mode_MomIsSlowerInEasy()
	{
		double[] fMeters = new[] { "0", "1" }.Select(l => double.Parse(Last(Run("tap 10\npress\nwait 3\nrelease\nwait 3\nshow\n", Title + "GameLevel\t" + l + "\n"),
			"UICommonInGame/m_goMomDistance/m_uiLabelDistance").TrimEnd('m'), System.Globalization.CultureInfo.InvariantCulture)).ToArray();

		Assert.True(fMeters[0] > fMeters[1] + 1, string.Join(" ", fMeters));
	}

	// Sound, voice and quality switch and are kept; a new language is saved and quits; the next
	// launch speaks it; reset clears everything and quits, so the launch after is a first one.
	[Fact]
	public void Options_SettingsLanguageAndReset()
	{
		string file = NewPrefs();
		string first = Run("tap 0\ntap 2\ntap 49\ntap 21\ntap 41\ntap 42 1\nshow\n", Title, file);
		string second = Run("tap 0\nshow\ntap 20\nshow\n", null, file);
		string third = Run("wait 25\nshow\n", null, file);

		Assert.Contains("> tap 42 1\n[App] Quit", first);
		Assert.Equal("쉬움 OFF LOW", Last(second, "UIMain/m_uiLabelGameLevel") + " " + Last(second, "UIPopupOption/m_goOption/m_uiLabelVoice") + " " + Last(second, "UIPopupOption/m_goOption/m_uiLabelBtnQuality"));
		Assert.DoesNotContain("[Sound]", second);
		Assert.Contains("> tap 20\n[App] Quit", second);
		Assert.Contains("[Sound] m_acVoice[0]", third);
	}

	// The extra buttons (56) show and hide; the cartoon (39) plays from the title; pause (35)
	// freezes the run, play (36) goes on.
	[Fact]
	public void Pause_FreezesTheRunAndPlayGoesOn()
	{
		string o = Run("tap 56\nshow\ntap 56\nshow\ntap 39\nwait 25\ntap 10\npress\nwait 1\nrelease\ntap 35\nshow\nwait 10\nshow\ntap 36\nwait 2\nshow\n");
		string[] e = Shows(o);
		string[] s = e.Skip(2).ToArray();

		Assert.NotNull(Last(e[0], "UIMain/m_goBtnExtra[2]"));
		Assert.DoesNotContain("m_goBtnExtra", e[1]);
		Assert.DoesNotContain("[Host] no button", o);
		Assert.Contains("[Sound] m_acVoice[5]", o);
		Assert.Equal(Last(s[0], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"), Last(s[1], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"));
		Assert.NotNull(Last(s[1], "UIInGame/m_goBtnPause/m_goPlay"));
		Assert.NotEqual(Last(s[1], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"), Last(s[2], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"));
		Assert.NotNull(Last(s[2], "UIInGame/m_goBtnPause/m_goPause"));
	}

	// Back on the title shows the quit notice (its More Games opens the store), again hides it;
	// it closes an open popup (achievements), not the multiplay one.
	[Fact]
	public void Back_TogglesTheQuitNoticeAndClosesAPopup()
	{
		string o = Run("back\nshow\ntap 32\nback\nshow\ntap 47\nback\nshow\ntap 57\nback\nshow\n");
		string[] s = Shows(o);

		Assert.Equal("Do you want to quit?", Last(s[0], "UIPopupCartoonNotice/m_goBoard/m_goCartoonNotice[1]/m_uiLabelQuit[2]"));
		Assert.Contains("[OpenURL] ", o.Split("> tap 32")[1].Split("> back")[0]);
		Assert.DoesNotContain("UIPopupCartoonNotice", s[1]);
		Assert.DoesNotContain("UIAchievements", s[2]);
		Assert.DoesNotContain("UIPopupCartoonNotice", s[2] + s[3]);
		Assert.Equal("Connect", Last(s[3], "UIPopupMultiplay/m_goConnectServer/m_goBtnJoin/m_uiLabelBtnJoin"));
	}

	// Coins, the mode, an upgrade and the mode's best survive a restart.
	[Fact]
	public void Restart_KeepsCoinsModeUpgradesAndBest()
	{
		string file = NewPrefs();
		string first = Run("tap 4\ntap 15 0\ntap 16\ntap 18\ntap 51 1\ntap 10\npress\nwait 3\nrelease\nwait 23\nshow\n", Title + "Coin\t5000\n", file);
		string second = Run("show\ntap 4\nshow\ntap 16\ntap 10\nshow\n", null, file);
		string[] s = Shows(second);

		Assert.Equal(Last(first, "UITop/Coin"), Last(s[0], "UITop/Coin"));
		Assert.Equal("NORMAL", Last(s[0], "UIMain/m_uiLabelGameLevel"));
		Assert.Equal("240", Last(s[1], "UIUpgrade/m_uiLabelMomDistnaceLvPrice"));
		Assert.Equal(Last(first, "UIGameOver/m_goScores/m_uiBest"), Last(s[2], "UICommonInGame/m_uiLabelBest"));
	}
}
