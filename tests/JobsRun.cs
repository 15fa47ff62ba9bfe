// Jobs of the run and after it, each played through the start program: a prefs file, a command
// script, and what the game prints.
using System.Linq;
using Xunit;
using static HostRun;

public class RunJobs
{
	const string OneRun = "tap 10\npress\nwait 3\nrelease\nwait 20\n";

	// The ready screen shows today's character; the kid speeds up, runs, stops, the mom catches
	// up: the score is the best and goes to the leaderboard.
	[Fact]
	public void Run_CaughtByTheMomEndsOnTheGameOverScreen()
	{
		string o = Run("tap 10\nshow\npress\nwait 0.5\nshow\nwait 2\nshow\nwait 0.5\nshow\nrelease\nwait 20\nshow\n", Title + "TotalPlayCnt\t3\n");
		string[] s = Shows(o);
		int nScore = LastInt(s[4], "UIGameOver/m_goScores/m_uiScore");
		int nFirstHalfSecond = LastInt(s[1], "UICommonInGame/m_uiLabelScore");

		Assert.NotEmpty(Last(s[0], "UIReady/m_goTodayCharacter/m_uiLabelTodayCharacterName"));
		Assert.True(LastInt(s[3], "UICommonInGame/m_uiLabelScore") - LastInt(s[2], "UICommonInGame/m_uiLabelScore") > 2 * nFirstHalfSecond, string.Concat(s));
		Assert.Contains("[Sound] m_acGameOverByMom", o);
		Assert.True(nScore > 0 && nScore == LastInt(s[4], "UIGameOver/m_goScores/m_uiBest"), s[4]);
		Assert.Contains("[GooglePlay] score " + nScore + " on LEADERBOARD_ID_1", o);
	}

	// A start item is paid when the run starts: after its 2-second count-down the coin label
	// shows what is left (plus any coin picked up on the road).
	[Fact]
	public void Run_StartItemIsPaidAtStart()
	{
		string o = Run("tap 10\ntap 72 0\nshow\npress\nwait 2.2\nshow\n", Title + "Coin\t100\n");
		string[] s = Shows(o);
		int nPicked = o.Split('\n').Count(l => l == "[Sound] m_acCoin");

		Assert.Equal("30", Last(s[0], "UIReady/m_goStartItem/m_uiLabelItemCoin"));
		Assert.Equal(70 + nPicked, LastInt(s[1], "UITop/Coin"));
	}

	// Hit by a car with no life left: the punishment cartoon (RANDOM_SEED 5 puts a car there).
	[Fact]
	public void Run_HitByACarShowsThePunishment()
	{
		string o = Run("tap 10\n" + string.Concat(Enumerable.Repeat("press\nwait 3\nrelease\nwait 0.3\n", 12)) + "wait 15\nshow\n", seed: 5);

		Assert.Contains("[Sound] m_acGameOverByCar", o);
		Assert.Equal("Character00_punishment", Last(o, "UIGameOver/m_goPunishment/m_uiSpritePunishment"));
	}

	// The first watch-ads tap is a free gift (+100), the next a rewarded video whose bonus
	// notice pays and starts the 5-minute wait; a share pays 100 once.
	[Fact]
	public void GameOver_FreeGiftThenAdThenShareOnce()
	{
		string o = Run(OneRun + "wait 3\nshow\ntap 19\nwait 3\nshow\ntap 19\nshow\ntap 37\nwait 3\nshow\ntap 34 0\nwait 3\ntap 34 0\nwait 3\nshow\n");
		string[] s = Shows(o);
		int nBonus = LastInt(s[2], "UIPopupNotice/m_goAdsBonus/m_uiLabelCoins");

		Assert.Equal(LastInt(s[0], "UITop/Coin") + 100, LastInt(s[1], "UITop/Coin"));
		Assert.Contains("[Ads] rewarded video", o);
		Assert.Equal(LastInt(s[1], "UITop/Coin") + nBonus, LastInt(s[3], "UITop/Coin"));
		Assert.StartsWith("Next ad in\\n04 : 5", Last(s[3], "UIGameOver/m_goButtons/m_goBtnAds/m_uiLabelAds"));
		Assert.Equal(LastInt(s[3], "UITop/Coin") + 100, LastInt(s[4], "UITop/Coin"));
	}

	// The review prompt comes on the 14th play of the day, not before; writing one opens the store.
	[Fact]
	public void GameOver_ReviewPromptOnThe14thPlay()
	{
		string quick = "tap 10\npress\nwait 0.5\nrelease\nwait 14\n";
		string o = Run(string.Concat(Enumerable.Repeat(quick, 13)) + "show\n" + quick + "show\ntap 31 0\nshow\n");
		string[] s = Shows(o);

		Assert.DoesNotContain("UIPopupCartoonNotice", s[0]);
		Assert.Equal("Write a review", Last(s[1], "UIPopupCartoonNotice/m_goBoard/m_goCartoonNotice[0]/m_uiLabelReview[3]"));
		Assert.Contains("> tap 31 0\n[Sound] m_acButton\n[OpenURL] ", o);
		Assert.DoesNotContain("UIPopupCartoonNotice", s[2]);
	}

	// Sign in (25); after the tenth run the ranks (24) show rank 1, up 4 from the saved 5; the
	// leaderboard (8) holds the score. The next launch shows it again, no arrow, and the achievement.
	[Fact]
	public void GooglePlay_SignInRanksAndLeaderboard()
	{
		string file = NewPrefs();
		string o = Run("tap 25\nwait 1.5\n" + OneRun + "tap 13\nwait 2\ntap 24\nwait 2\nshow\ntap 8\n", Title + "Rank\t5\nTotalPlayCnt\t9\n", file);
		string again = Run("wait 1.5\nshow\ntap 8\ntap 9\n", null, file);
		string s = Shows(o)[0];
		string a = Shows(again)[0];

		Assert.Equal("1", Last(s, "UIMain/m_goRankBoard/m_uiLabelRank[0]"));
		Assert.Equal("4", Last(s, "UIMain/m_goRankBoard/m_uiLabelRank[1]"));
		Assert.Matches(@"\[GooglePlay\]   LEADERBOARD_ID_1: [1-9]", o);
		Assert.Equal("1", Last(a, "UIMain/m_goRankBoard/m_uiLabelRank[0]"));
		Assert.DoesNotContain("m_uiSpriteUpDown", a);
		Assert.Matches(@"\[GooglePlay\]   LEADERBOARD_ID_1: [1-9]", again);
		Assert.Contains("[GooglePlay]   ACHIEVEMENT_ID_4: 100%", again);
	}

	// No leave (59) before a room; short name -> notice, the offered one kept; lobby chat, quick
	// match, room chat, start alone: the race, the awards, the room again; leave, log out, rename;
	// a friend room, and the lobby chat room after it keeps a name of its own.
	[Fact]
	public void Multiplay_LobbyRoomRaceAwards()
	{
		string o = Run("tap 57\ntap 59\ntap 60\ntype ab\ntap 37\ntap 58\nwait 1\ntap 66\ntype hi\nshow\ntap 67\nwait 1\ntap 68\ntype hey\nshow\n"
			+ "tap 65\nwait 5\npress\nwait 5\nrelease\nshow\nwait 55\nshow\nwait 10\nshow\ntap 59\nwait 1\ntap 1\nwait 1\ntap 60\ntype Runner\nshow\n"
			+ "tap 58\nwait 1\ntap 61 1\ntap 70\ntype room1\nwait 1\ntap 59\nwait 1\n");
		string[] s = Shows(o);
		string strName = Last(s[1], "UIPopupMultiRoom/m_uiName");

		Assert.Contains("> tap 59\n[Host] no button 59 0", o);
		Assert.Contains("Show Notice : Please use 4 to 16 letters.", o);
		Assert.Equal("hi", Last(s[0], "UIPopupMultiplay/m_goLobby/m_uiGridChat/Chat0(Clone)/m_uiLabelMsg"));
		Assert.Contains("/m_uiLabelMsg: " + strName + ":hey\n", s[1]);
		Assert.Equal("1st", Last(s[2], "UIInGameMulti/m_goMiniMap/m_uiLabelRank"));
		Assert.NotNull(Last(s[2], "UICommonInGame/m_goTimeBar/m_uiLabelTime"));
		Assert.Equal(strName, Last(s[3], "UIInGameMulti/m_goAward/m_goAwardRanking[0]/m_uiLabelAwardName[0]"));
		Assert.DoesNotContain("m_uiLabelAwardName[1]", s[3]);
		Assert.Equal(strName, Last(s[4], "UIPopupMultiRoom/m_uiName"));
		Assert.Equal("Connect", Last(s[5], "UIPopupMultiplay/m_goConnectServer/m_goBtnJoin/m_uiLabelBtnJoin"));
		Assert.Equal("Runner", Last(s[5], "UIPopupMultiplay/m_goConnectServer/m_uiLabelName"));
		Assert.Contains("[Photon] create room room1 (max 6)", o);
		Assert.DoesNotContain("[Photon] create room room1 (max 100)", o);
	}
}
