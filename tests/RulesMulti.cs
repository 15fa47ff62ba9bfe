// Multiplay: CNetworkManager's table of the room's players, and the race's ranking and awards
// (CUIInGameMultiManager: points 10/5/3/2/1/0 and coins 15/9/5/3/2/1 counted from the last place,
// plus one coin per 5000 points the racers scored in all).
using UnityEngine;
using Xunit;

[Collection("Rules")]
public class MultiplayRules
{
	const int LIVE = CSystemConfig.MULTI_STATE.LIVE;

	public MultiplayRules()
	{
		RulesGame.Up();
	}

	[Fact]
	public void PlayersTakeTheFirstFreeSlotAndKeepItByID()
	{
		CNetworkManager nm = RulesGame.Network;
		// The network manager is shared with the other tests, so its table is emptied first.
		nm.InitPlayerInfo();

		Assert.Equal(-1, nm.GetPlayerIndex(21));
		for (int i = 0; i < 6; i++)
		{
			// Six new IDs take slots 0 to 5 in order; a seventh gets -1 because the table is full.
			Assert.Equal(i, nm.SetPlayerInfo(21 + i, i, "p" + i, LIVE));
		}
		Assert.Equal(-1, nm.SetPlayerInfo(27, 0, "late", LIVE));
		// An ID already in the table keeps its slot (2), and its character is updated to 9.
		Assert.Equal(2, nm.SetPlayerInfo(23, 9, "again", LIVE, 4));
		Assert.Equal(9, nm.GetPlayerCharacterByID(23));

		// Player 22 is marked ready before it is cleared, so the late joiner who takes that slot
		// can show that clearing also reset the ready state. Clearing the unknown ID 99 must leave
		// the table unchanged.
		nm.SetReadyByID(22, CSystemConfig.MULTIROOM_READY.YET);
		nm.InitPlayerInfoByID(22);
		nm.InitPlayerInfoByID(99);
		Assert.False(nm.IsActivePlayerByID(22));
		Assert.Equal("----", nm.GetPlayerNameByID(22));
		// Slot 1, freed by player 22, is now the first free slot, so the late joiner goes there
		// while players 23 and 26 keep their slots.
		Assert.Equal(1, nm.SetPlayerInfo(27, 0, "late", LIVE));
		Assert.Equal(CSystemConfig.MULTIROOM_READY.NOT, nm.GetReadyByID(27));
		Assert.Equal("again", nm.GetPlayerNameByID(23));
		Assert.Equal(5, nm.GetPlayerIndex(26));
	}

	[Fact]
	public void ANewRaceResetsStatesAndRaceScoresButKeepsPlayersAndPoints()
	{
		CNetworkManager nm = RulesGame.Network;
		nm.InitPlayerInfo();
		nm.SetPlayerInfo(31, 0, "a", LIVE, 7, 900);
		nm.SetPlayerStateByID(31, CSystemConfig.MULTI_STATE.DEAD);
		// AddPlayerScore returns the new point total: 7 + 3 = 10.
		Assert.Equal(10, nm.AddPlayerScore(31, 3));

		nm.InitGamePlayer();

		Assert.True(nm.IsActivePlayerByID(31));
		Assert.Equal(LIVE, nm.GetMultiPlayInfo(0).nState);
		Assert.Equal(0, nm.GetPlayerGameScoreByID(31));
		Assert.Equal(10, nm.GetPlayerScoreByID(31));
	}

	[Fact]
	public void AwardsRankTheRaceByScoreAndPayByPlace()
	{
		CNetworkManager nm = RulesGame.Network;
		CUIInGameMultiManager ui = RulesGame.InGameMulti;
		// The local player is added under Photon's own player ID, so the awards can tell which
		// racer is the local one.
		int nMe = PhotonNetwork.player.ID;
		nm.InitPlayerInfo();
		nm.SetPlayerInfo(0, nMe, 0, "me", LIVE);
		for (int i = 11; i <= 14; i++)
		{
			nm.SetPlayerInfo(i, i - 10, "p" + i, LIVE);
		}
		nm.InitPlayerInfoByID(12);			// left before the race

		// The UI is switched on only for this test and switched off again in finally, so other
		// tests find it inactive.
		ui.gameObject.SetActive(true);
		try
		{
			ui.ShowInGameMulti();
			ui.InitMinimap();
			ui.SetPlayerStateByID(11, CSystemConfig.MULTIPLAY_RESULT_STATE.FINISH, 12000, 0);
			ui.SetPlayerStateByID(13, CSystemConfig.MULTIPLAY_RESULT_STATE.FINISH, 7000, 1000);
			ui.SetPlayerStateByID(14, CSystemConfig.MULTIPLAY_RESULT_STATE.GIVEUP);	// left during it
			// The race is not over while the local player is still running; SendGameOver for the
			// local player ends it.
			Assert.False(ui.IsAllGameOver());

			nm.SendGameOver(3000, 500);
			Assert.True(ui.IsAllGameOver());
			ui.SetGameFinish(true);

			// Points and coins are read before StartAwards, so the awards can be checked as
			// differences.
			int nPoint = CUserInfo.GetMultiScore();
			int nCoin = CSystemConfig.GetCoin();
			ui.StartAwards();

			// Places 11, 13, me, 14 of four: points 3/2/1/0; coins 5/3/2/1 plus 2 + 1 + 0 (none for 0 points).
			int[] nSlots = { 1, 3, 0, 4 };
			string[] strPoints = { "3 Pt", "2 Pt", "1 Pt", "0 Pt" };
			string[] strCoins = { "8", "6", "5", "0" };
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(strPoints[i], ui.m_uiLabelAwardPoint[nSlots[i]].text);
				Assert.Equal(strCoins[i], ui.m_uiLabelAwardCoin[nSlots[i]].text);
			}
			// Slot 2 belonged to player 12, who left before the race, so it has no ranking row.
			Assert.False(ui.m_goAwardRanking[2].activeSelf);
			Assert.Equal("( 2500 + 500 )", ui.m_uiLabelAwardGameBonusScore[0].text);
			// The local player's multiplay score grows by 1, the points for third place.
			Assert.Equal(nPoint + 1, CUserInfo.GetMultiScore());

			// After 200 frames the rows have reached their places, 120 units apart from 300 down
			// to -60.
			RulesGame.Frames(200);
			float[] fY = { 300, 180, 60, -60 };
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(fY[i], ui.m_goAwardRanking[nSlots[i]].transform.localPosition.y);
			}
			// The wallet gains the local player's 5 coins, the figure shown in that player's row.
			Assert.Equal(nCoin + 5, CSystemConfig.GetCoin());
		}
		finally
		{
			ui.gameObject.SetActive(false);
		}
	}
}
