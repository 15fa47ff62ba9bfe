/*
 * Holds the game's global state and settings in one static class: the current screen state, shared
 * enums and integer codes for game modes and multiplayer, and the player's persisted values. Each
 * setter updates a static field and, for most values, writes the same value to SecurityPlayerPrefs
 * under a fixed key. Getters read only the static fields, so those fields must be filled by setter
 * calls before the getters mean anything. Coin, ad-watch count, best score, total plays and
 * per-slot coin purchases are kept encoded in memory through CTRAntiMemoryHack and decoded on
 * every read.
 */
using UnityEngine;
using System;

public static class CSystemConfig
{
	public enum STATE
    {
        TITLE,
        READY,
        PLAY,
        GAMEOVER,
        WEBLOGIN
    };

    /// <summary>
    /// Public and mutable; starts at TITLE, and no method in this class changes it.
    /// </summary>
    public static STATE stateGame = STATE.TITLE;

	public enum PLAY
	{
		OVER_TIME = 2
	};

	public enum EGAMELEVEL
	{
		EASY = 0,
		NORMAL = 1,
		ARCADE = 10
	};

	// 0 is caught by the mom, 1 hit by a car.
	public enum EGAMEOVER_TYPE
	{
		NORMAL = 0
	};

	// The first four index CAchievementsInfo; the REACH_ ones index CSocialManager.ReportAchievement.
	public enum EACHIEVEMENT
	{
		MON_EASY = 0,
		SCORE_EASY = 1,
		MON_NORMAL = 2,
		SCORE_NORMAL = 3,
		REACH_10PLAYCNT = 4,
		REACH_100PLAYCNT = 5,
		REACH_1000PLAYCNT = 6
	};

	public enum ESHARETYPE
	{
		FACEBOOK = 0,
		TWITTER = 1
	};

	public enum CARTOON_NOTICE
	{
		REVIEW = 0,
		QUIT = 1,
		REVIEW_FINISH = 2,
		REVIEW_LATER = 3
	};

	// Indexes of CUICartoonNoticeManager.m_goCartoonNotice; UNKNOWN shows none.
	public enum CARTOON_NOTICE_TYPE
	{
		NOTICE_REVIEW = 0,
		NOTICE_QUIT = 1,
		NOTICE_UNKNOWN = 2
	};

	public enum MULTI_TYPE
	{
		RANDOM = 0,
		FRIEND = 1
	};

	public const int BLOCK_BONUS_COND_MAX = 4;

	public static class NOTICE_STATE
	{
		public const int ONE = 1;
	}

	// Chat window prefabs of CObjectManager.GetUIChatMsg.
	public static class CHATWIN_TYPE
	{
		public const int ME = 0;
		public const int OTHER = 1;
		public const int INFO = 2;
		public const int ROOMINFO = 3;
	}

	public static class MULTI_STATE
	{
		public const int LIVE = 0;
		/// <summary>
		/// DEAD is defined as FINISH, so both are 1 and a racer marked dead compares equal to a
		/// finished result.
		/// </summary>
		public const int DEAD = MULTIPLAY_RESULT_STATE.FINISH;
	}

	public static class MULTIPLAY_RESULT_STATE
	{
		public const int FINISH = 1;
		public const int GIVEUP = 3;
	}

	public static class MULTI_JOINTYPE
	{
		public const int RANDOM = 0;
		public const int SPECIFY = 1;
		public const int NONE = 2;
	}

	public static class MULTI_ROOM_STATE
	{
		public const int NONE = 0;
		public const int WAITING = 1;
		public const int READYCOUNT = 2;
		public const int OUT = 3;
		public const int GAMESTART = 4;
		public const int AWARDS = 5;
	}

	public static class MULTIROOM_READY
	{
		public const int NOT = 0;
		public const int YET = 1;
	}

	public static class MULTI_CHATINFO
	{
		public const int ADD = 0;
	}

	// A racer's input as sent by InputMouse: CGamePlayManager's nState.
	public static class GAME_STATE_CHANGE
	{
		public const int NONE = 0;
		public const int GO = 1;
		public const int STAY_MAX = 2;
		public const int STOP = 3;
	}

	/// <summary>
	/// These fields are the in-memory copies of the saved values. The encoded ones (coin, watch
	/// ads, best score, total plays, buy counts) must only be read or written through their Get and
	/// Set methods, since the raw field holds the CTRAntiMemoryHack form.
	/// </summary>
	private static bool m_bSound;
	private static bool m_bVoice;
	private static long m_lAdsNextTime;
	private static int m_nFreeIndex;
    private static int m_nCoin;
	private static int m_nWatchAds;
	private static int m_nOldRank;
	private static int m_nNowRank;
	private static int m_nOldEasyRank;
	private static int m_nNowEasyRank;
	private static int m_nOldSponsorRank;
	private static int m_nNowSponsorRank;
	/// <summary>
	/// Kept only in memory, never written to prefs.
	/// </summary>
	private static bool m_bIsLoadRank = false;
	private static int m_nBestScore;
	private static int m_nTotalPlayCnt;
	/// <summary>
	/// Kept only in memory: SetTodayPlayCnt does not write it to prefs.
	/// </summary>
	private static int m_nTodayPlayCnt;
	private static int m_nConsoleLv;
	/// <summary>
	/// Ten purchase counters, one per slot index, each stored encoded.
	/// </summary>
	private static int [] m_nBuyCoinCnt = new int[10];
	private static bool m_bGamePlayLogin;
	private static int m_nDayOfYear;

	public static void InitSystemConfig()
	{
		m_nBuyCoinCnt.Initialize ();
	}

	public static void SetSound(bool bSound)
	{
		m_bSound = bSound;

		// Prefs hold ints, so the flag is saved as 1 for on and 0 for off.
		int nVal = 0;
		if(bSound){ nVal = 1; }

		SecurityPlayerPrefs.SetInt("Sound", nVal);
	}
	public static bool IsSound()
	{
		return m_bSound;
	}

	public static void SetVoice(bool bVoice)
	{
		m_bVoice = bVoice;

		int nVal = 0;
		if(bVoice) {nVal = 1;}

		SecurityPlayerPrefs.SetInt("Voice", nVal);
	}
	public static bool IsVoice()
	{
		return m_bVoice;
	}

	public static void SetNextAdsTime(long lTime)
	{
		m_lAdsNextTime = lTime;
		
		// Saved as raw DateTime ticks, compared later against DateTime.UtcNow.Ticks.
		SecurityPlayerPrefs.SetLong("NextAdsTime", lTime);
	}

	public static void SetRemainAdsTime()
	{
		DateTime nowTime = DateTime.UtcNow;
		long lNow = nowTime.Ticks;
		
		// 현재 시간에서 5분 후로 설정
		m_lAdsNextTime = lNow + 3000000000L;

		SetNextAdsTime(m_lAdsNextTime);
	}

	public static int GetRemainAdsTime()
	{
		DateTime nowTime = DateTime.UtcNow;
		long lNow = nowTime.Ticks;
		
		// Returns whole seconds until the next ad is allowed, or 0 once that time has been
		// reached.
		if(lNow >= m_lAdsNextTime)
		{
			// 광고 시간이 지나 있으면 
			// 광고 보기 가능
			return 0;
		}
		else
		{
			// Ten million ticks make one second and integer division truncates, so 2.5 s left
			// (25,000,000 ticks) returns 2.
			return (int)((m_lAdsNextTime - lNow) / 10000000L);
		}
	}
	
	public static void SetFreeIndex(int nIndex)
	{
		m_nFreeIndex = nIndex;
		
		SecurityPlayerPrefs.SetInt("FreeIndex", nIndex); 
	}

	public static int GetFreeIndex()
	{
		return m_nFreeIndex;
	}

    public static void SetCoin(int nCoin) 
	{
		// Only the in-memory copy is encoded; the plain value goes to prefs.
		m_nCoin = CTRAntiMemoryHack.EncryptionInt(nCoin);

		SecurityPlayerPrefs.SetInt("Coin", nCoin);
	}

	public static int GetCoin()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nCoin);
	}

	public static bool UseCoin(int nCoin)
	{
		// The balance is left unchanged on failure: with 50 coins, a cost of 80 returns false,
		// while a cost of 30 leaves 20 and returns true.
		if(GetCoin() < nCoin)
		{
			return false;
		}
		
		// GetCoin decodes again here rather than reusing the value from the check.
		int nResultCoin = GetCoin() - nCoin;
		SetCoin(nResultCoin);

		return true;
	}

	public static int AddCoin(int nCoin)
	{
		int nResultCoin = GetCoin() + nCoin;
		// The amount added, not the new total, is passed to the achievement counter.
		CAchievementsInfo.AddAchievementValue(6, nCoin);
		SetCoin (nResultCoin);

		return nResultCoin;
	}
	
	public static void SetWatchAds(int nCnt)
	{
		m_nWatchAds = CTRAntiMemoryHack.EncryptionInt(nCnt);

		SecurityPlayerPrefs.SetInt("WatchAds", nCnt);
	}
	
	public static int GetWatchAds()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nWatchAds);
	}

	public static int AddWatchAds()
	{
		int nResultCount= GetWatchAds() + 1;
		SetWatchAds (nResultCount);

		return nResultCount;
	}
	
	public static void SetOldRank(int nRank)
	{
		m_nOldRank = nRank;
	}
	
	public static int GetOldRank()
	{
		return m_nOldRank;
	}
	
	public static void SetNowRank(int nRank)
	{
		m_nNowRank = nRank;
		
		SecurityPlayerPrefs.SetInt("Rank", nRank);
	}
	public static int GetNowRank()
	{
		return m_nNowRank;
	}

	public static void SetOldEasyRank(int nRank)
	{
		m_nOldEasyRank = nRank;
	}
	
	public static int GetOldEasyRank()
	{
		return m_nOldEasyRank;
	}
	
	public static void SetNowEasyRank(int nRank)
	{
		m_nNowEasyRank = nRank;
		
		SecurityPlayerPrefs.SetInt("RankEasy", nRank);
	}
	public static int GetNowEasyRank()
	{
		return m_nNowEasyRank;
	}

	public static void SetOldSponsorRank(int nRank)
	{
		m_nOldSponsorRank = nRank;
	}
	
	public static int GetOldSponsorRank()
	{
		return m_nOldSponsorRank;
	}
	
	public static void SetNowSponsorRank(int nRank)
	{
		m_nNowSponsorRank = nRank;
		
		SecurityPlayerPrefs.SetInt("RankSponsor", nRank);
	}
	public static int GetNowSponsorRank()
	{
		return m_nNowSponsorRank;
	}

	public static void SetLoadRank(bool bLoad)
	{
		m_bIsLoadRank = bLoad;
	}
	public static bool IsLoadRank()
	{
		return m_bIsLoadRank;
	}

	public static void SetBestScore(int nScore)
	{
		m_nBestScore = CTRAntiMemoryHack.EncryptionInt(nScore);

		SecurityPlayerPrefs.SetInt("BestScore", nScore);
	}
	
	public static int GetBestScore()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nBestScore);
	}

	public static void SetTotalPlayCnt(int nCnt)
	{
		m_nTotalPlayCnt = CTRAntiMemoryHack.EncryptionInt(nCnt);

		SecurityPlayerPrefs.SetInt("TotalPlayCnt", nCnt);
	}
	
	public static int GetTotalPlayCnt()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nTotalPlayCnt);
	}

	public static int AddTotalPlayCnt()
	{
		// Today's counter is bumped first, so one call raises both the daily and total counts.
		AddTodayPlayCnt();

		int nResultCount = GetTotalPlayCnt() + 1;
		SetTotalPlayCnt (nResultCount);

		return nResultCount;
	}

	public static void SetTodayPlayCnt(int nCnt)
	{
		m_nTodayPlayCnt = nCnt;
	}

	public static int GetTodayPlayCnt()
	{
		return m_nTodayPlayCnt;
	}

	public static int AddTodayPlayCnt()
	{
		int nResult = GetTodayPlayCnt() + 1;
		SetTodayPlayCnt(nResult);

		return nResult;
	}

	public static void SetConsoleLv(int nLv)
	{
		m_nConsoleLv = nLv;
		SecurityPlayerPrefs.SetInt("ConsoleLv", m_nConsoleLv);
	}
	
	public static int GetConsoleLv()
	{
		return m_nConsoleLv;
	}

	public static void SetGamePlayLogin(bool bLogin)
	{
		m_bGamePlayLogin = bLogin;
		
		if(m_bGamePlayLogin)
		{
			SecurityPlayerPrefs.SetInt("GamePlayLogin", 1);
		}
		else
		{
			SecurityPlayerPrefs.SetInt("GamePlayLogin", 0);
		}
	}
	
	public static bool IsGamePlayLogin()
	{
		return m_bGamePlayLogin;
	}


	public static void SetBuyCoinCnt(int nIndex, int nCnt)
	{
		// Only the upper bound is checked; an index of 10 or more is ignored with nothing stored.
		if(nIndex >= m_nBuyCoinCnt.Length)
		{return;}

		m_nBuyCoinCnt[nIndex] = CTRAntiMemoryHack.EncryptionInt(nCnt);
		
		// The index is zero-padded to two digits, so index 3 is saved under "BuyCoinCnt03".
		string str = "BuyCoinCnt" + nIndex.ToString("00");
		SecurityPlayerPrefs.SetInt(str, nCnt);
	}

	public static int GetBuyCoinCntLength()
	{
		return m_nBuyCoinCnt.Length;
	}
	
	public static int GetBuyCoinCnt(int nIndex)
	{
		// An index of 10 or more reads as 0 instead of throwing.
		if(nIndex >= m_nBuyCoinCnt.Length)
		{return 0;}
		
		return CTRAntiMemoryHack.DecryptionInt(m_nBuyCoinCnt[nIndex]);
	}

	public static int AddBuyCoinCnt(int nIndex)
	{
		// The same bound is checked before adding, so an index out of range returns 0 and stores
		// nothing.
		if(nIndex >= m_nBuyCoinCnt.Length)
		{return 0;}

		// Decodes the current count, adds one, and re-encodes and saves it through SetBuyCoinCnt.
		int nResult = GetBuyCoinCnt(nIndex) + 1;
		SetBuyCoinCnt(nIndex, nResult);

		return nResult;
	}

	public static void SetDayOfYear(int nDay)
	{
		// Only stores and saves the day number; nothing in this class compares it against the
		// current date.
		m_nDayOfYear = nDay;
		SecurityPlayerPrefs.SetInt("DayOfYear", m_nDayOfYear);
	}
	
	public static int GetDayOfYear()
	{
		return m_nDayOfYear;
	}
}
