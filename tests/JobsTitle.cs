// Jobs of the title screen (../shared/JOBS.md 1, 4, 12, 14, 15, 17, 18), each played through the
// start program: a prefs file, a command script, and what the game prints.
using System.Linq;
using Xunit;
using static HostRun;

public class TitleJobs
{
	// 1. The first launch plays the intro cartoon (its voices) before the title; a later launch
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

	// 1. Signed in before: the launch signs in to Google Play again and loads the ranks.
	[Fact]
	public void Launch_SignsInWhenItWasOnBefore()
	{
		string o = Run("show\n", Title + "GamePlayLogin\t1\n");

		Assert.Contains("[GooglePlay] signed in", o.Split("> show")[0]);
		Assert.Equal("0", Last(o, "UIMain/m_goRankBoard/m_uiLabelRank[0]"));
		Assert.Equal(string.Empty, Last(o, "UIMain/m_uiLabelRankingTip"));
	}

	// 4. The mode popup and the chosen mode's title.
	[Fact]
	public void Mode_ChoosingArcadeShowsItsTitle()
	{
		string[] s = Shows(Run("tap 18\nshow\ntap 51 10\nshow\n"));

		Assert.Equal("ARCADE", Last(s[0], "UIPopupMode/m_uiLabelArcadeTitle"));
		Assert.Equal("ARCADE", Last(s[1], "UIMain/m_uiLabelGameLevel"));
		Assert.Null(Last(s[1], "UIPopupMode/m_uiLabelArcadeTitle"));
	}

	// 4. Each mode keeps its own best: an arcade run neither shows nor beats the easy best.
	[Fact]
	public void Mode_BestIsKeptPerMode()
	{
		string[] s = Shows(Run("tap 10\nshow\npress\nwait 3\nrelease\nwait 20\nshow\n", Title + "GameLevel\t10\nBestScoreEasy\t9999\n"));

		Assert.Equal("0", Last(s[0], "UICommonInGame/m_uiLabelBest"));
		int nScore = LastInt(s[1], "UIGameOver/m_goScores/m_uiScore");
		Assert.InRange(nScore, 1, 9998);
		Assert.Equal(nScore, LastInt(s[1], "UIGameOver/m_goScores/m_uiBest"));
	}

	// 12. Sound, voice and quality switch and are kept; a new language is saved and quits; the next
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

	// 14. The cartoon (39) plays from the title; pause (35) freezes the run, play (36) goes on.
	// The extra buttons (56) have nothing the screen shows, so only their tap is checked.
	[Fact]
	public void Pause_FreezesTheRunAndPlayGoesOn()
	{
		string o = Run("tap 56\ntap 39\nwait 25\ntap 10\npress\nwait 1\nrelease\ntap 35\nshow\nwait 10\nshow\ntap 36\nwait 2\nshow\n");
		string[] s = Shows(o);

		Assert.DoesNotContain("[Host] no button", o);
		Assert.Contains("[Sound] m_acVoice[5]", o);
		Assert.Equal(Last(s[0], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"), Last(s[1], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"));
		Assert.NotNull(Last(s[1], "UIInGame/m_goBtnPause/m_goPlay"));
		Assert.NotEqual(Last(s[1], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"), Last(s[2], "UICommonInGame/m_goMomDistance/m_uiLabelDistance"));
		Assert.NotNull(Last(s[2], "UIInGame/m_goBtnPause/m_goPause"));
	}

	// 15. Back on the title shows the quit notice, again hides it; with a popup open it closes it.
	[Fact]
	public void Back_TogglesTheQuitNoticeAndClosesAPopup()
	{
		string[] s = Shows(Run("back\nshow\nback\nshow\ntap 0\nback\nshow\n"));

		Assert.Equal("Do you want to quit?", Last(s[0], "UIPopupCartoonNotice/m_goBoard/m_goCartoonNotice[1]/m_uiLabelQuit[2]"));
		Assert.DoesNotContain("UIPopupCartoonNotice", s[1]);
		Assert.DoesNotContain("UIPopupOption", s[2]);
		Assert.DoesNotContain("UIPopupCartoonNotice", s[2]);
	}

	// 15. Back leaves the multiplay popup open (it is one of those back may not close).
	[Fact]
	public void Back_LeavesTheMultiplayPopupOpen()
	{
		string[] s = Shows(Run("tap 57\nback\nshow\n"));

		Assert.Equal("Connect", Last(s[0], "UIPopupMultiplay/m_goConnectServer/m_uiLabelBtnJoin"));
		Assert.DoesNotContain("UIPopupCartoonNotice", s[0]);
	}

	// 17. Coins, the mode, an upgrade and the mode's best survive a restart.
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
