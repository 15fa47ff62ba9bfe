/*
 * Holds the player's session and saved state in static fields behind paired Set/Get methods. The
 * Add and Upgrade helpers read through the getter, change the value and write it back through the
 * setter. Score, best scores, the mom-distance level, the ad count, the multiplayer score and the
 * event coin are kept in CTRAntiMemoryHack-encoded form, so those fields must be read only through
 * their getters. Setters for lasting values also write the plain value to SecurityPlayerPrefs
 * under a fixed key. Boost, experience, multiplayer room, respawn and start-item state live only
 * in memory.
 */
using UnityEngine;

public static class CUserInfo{
	private static int		m_nScore = 0;
	private static int		m_nBestScoreEasy = 0;
	private static int		m_nBestScoreArcade = 0;
	private static int		m_nMomDistanceLv = 0;

	private static int		m_nUsingCharacter = 0;	

	private static float	m_fBoostGage = 0f;
	private static float	m_fBoostPower = 0f;
	private static float	m_fBoostDelPower = 0f;
	/// <summary>
	/// Fixed boost speed: it has a getter but no setter, so it stays 9 for the whole session.
	/// </summary>
	private static float	m_fBoostSpeed = 9f;
	private static bool		m_bIsBoost = false;
	private static bool		m_bIsBoostStop = false;
	private static bool		m_bIsExperience = false;
	private static int		m_nExperienceCharacter = 0;

	private static int		m_nGameLevel = 0;
	private static bool		m_bMultiplayer = false;

	private static bool		m_bFreeGift = false;

	private static int		m_nResultAdsCnt = 0;
	private static long		m_lNextAdsTime = 0;
	
	private static int		m_nPlayAppCnt = 0;

	private static int		m_nGameOverTipStep = 0;

	private static int		m_nReviewStat = 0;

	private static string	m_strUserName;
	private static bool		m_bInitUserName = false;

	private static int		m_nMultiScore = 0;
	private static int		m_nMultiType = 0;

	private static bool		m_bIsRewardPostFB = false;
	private static bool		m_bIsRewardPostTW = false;

	private static int		m_nDayCharacter = 0;
	private static int		m_nDayPoint = 0;

	private static int		m_nGameOverType = 0;

	/// <summary>
	/// Holds three start-item slots; GetStartItemCount returns this length, so callers loop over
	/// exactly three indices.
	/// </summary>
	private static bool[]	m_bIsStartItem = new bool[3];
	private static float	m_fEventCoin = 0;

	private static string	m_strMultiUserName;
	private static string	m_strMultiFriendRoomName;
	private static bool		m_bRespawn = false;

	private static int		m_nGetCBIndex = 0;

	public static void	SetScore(int nScore)
	{
		m_nScore = CTRAntiMemoryHack.EncryptionInt(nScore);
	}
	public static int	GetScore()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nScore);
	}

	public static void	SetBestScoreEasy(int nScore)
	{
		m_nBestScoreEasy = CTRAntiMemoryHack.EncryptionInt(nScore);

		// The plain score is persisted, while the field keeps the encoded form; the two must be
		// kept in step through this setter.
		SecurityPlayerPrefs.SetInt("BestScoreEasy", nScore);
	}
	public static int	GetBestScoreEasy()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nBestScoreEasy);
	}

	public static void	SetBestScoreArcade(int nScore)
	{
		m_nBestScoreArcade = CTRAntiMemoryHack.EncryptionInt(nScore);

		SecurityPlayerPrefs.SetInt("BestScoreArcade", nScore);
	}
	public static int	GetBestScoreArcade()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nBestScoreArcade);
	}

	public static void	SetMomDistanceLv(int nLv)
	{
		m_nMomDistanceLv = CTRAntiMemoryHack.EncryptionInt(nLv);
		SecurityPlayerPrefs.SetInt("MomDistanceLv", nLv);
	}
	public static int	GetMomDistanceLv()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nMomDistanceLv);
	}
	public static bool	UpgradeMomDistanceLv()
	{
		int		nLv = GetMomDistanceLv();

		// The level stops at Config's cap. With a cap of 10, level 10 returns false and changes
		// nothing, while level 9 becomes 10 and is saved.
		if (nLv >= Config.GetMaxMomDistanceLv())				return false;

		SetMomDistanceLv(nLv + 1);

		return true;
	}

	public static void	SetUsingCharacter(int nIndex)
	{
		m_nUsingCharacter = nIndex;
		SecurityPlayerPrefs.SetInt("UsingCharacter", nIndex);
	}
	public static int	GetUsingCharacter()
	{
		// Out-of-range indices read back as character 0 without changing the stored field. With 24
		// characters, a stored 30 reads as 0.
		if (m_nUsingCharacter >= Config.GetMaxCharacterCnt())	return 0;
		return m_nUsingCharacter;
	}

	public static void	SetBoostGage(float fGage)
	{
		m_fBoostGage = fGage;
	}
	public static float	GetBoostGage()
	{
		return m_fBoostGage;
	}
	public static float	AddBoostGage(float fGage)
	{
		float		fNewGage = GetBoostGage();

		fNewGage += fGage;
		// Only the lower bound is clamped here. A gauge of 2.5 plus -4 is stored and returned as
		// 0, and no upper limit is applied.
		if (fNewGage < 0f)					fNewGage = 0f;

		SetBoostGage(fNewGage);

		return fNewGage;
	}

	public static void	SetBoostPower(float fBoostPower)
	{
		m_fBoostPower = fBoostPower;
	}
	public static float	GetBoostPower()
	{
		return m_fBoostPower;
	}

	public static void	SetBoostDelPower(float fBoostDelPower)
	{
		m_fBoostDelPower = fBoostDelPower;
	}
	public static float	GetBoostDelPower()
	{
		return m_fBoostDelPower;
	}

	public static void	SetIsBoost(bool bIsBoost)
	{
		m_bIsBoost = bIsBoost;
		// Entering boost empties the gauge; turning boost off leaves the gauge as it is.
		if (m_bIsBoost)	{	SetBoostGage(0f);	}
	}
	public static bool	IsBoost()
	{
		return m_bIsBoost;
	}

	public static float	GetBoostSpeed()
	{
		return m_fBoostSpeed;
	}

	public static void	SetIsBoostStop(bool bIsBoostStop)
	{
		m_bIsBoostStop = bIsBoostStop;
	}
	public static bool	IsBoostStop()
	{
		return m_bIsBoostStop;
	}

	public static void	SetExperience(int nExperience)
	{
		// The experience character is one-shot. Set arms it, IsExperience reports it, and
		// UseExperience disarms it and returns the index. The index itself is not cleared, so a
		// second UseExperience still returns it with the flag false; check IsExperience first.
		m_bIsExperience = true;
		m_nExperienceCharacter = nExperience;
	}
	public static bool	IsExperience()
	{
		return m_bIsExperience;
	}
	public static int	UseExperience()
	{
		m_bIsExperience = false;

		return m_nExperienceCharacter;
	}

	public static void	SetGameLevel(int nLevel)
	{
		m_nGameLevel = nLevel;
		SecurityPlayerPrefs.SetInt("GameLevel", m_nGameLevel);
	}
	public static int	GetGameLevel()
	{
		// Multiplayer always reads as EASY; the saved single-player level is not changed.
		if (IsMultiplayer())						return (int)CSystemConfig.EGAMELEVEL.EASY;

		return	m_nGameLevel;
	}

	public static void	SetMultiplayer(bool bMultiplayer)
	{
		m_bMultiplayer = bMultiplayer;
	}
	public static bool	IsMultiplayer()
	{
		return m_bMultiplayer;
	}

	public static void	SetFreeGift(bool bFreeGift)
	{
		m_bFreeGift = bFreeGift;
		// The flag is persisted as 1 or 0.
		if (m_bFreeGift)	{	SecurityPlayerPrefs.SetInt("FreeGift", 1);	}
		else				{	SecurityPlayerPrefs.SetInt("FreeGift", 0);	}
	}
	public static bool	IsFreeGift()
	{
		return m_bFreeGift;
	}

	public static void	SetResultAdsCnt(int nCnt)
	{
		m_nResultAdsCnt = CTRAntiMemoryHack.EncryptionInt(nCnt);
		SecurityPlayerPrefs.SetInt("ResultAdsCnt", nCnt);
	}
	public static int	GetResultAdsCnt()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nResultAdsCnt);
	}
	public static int	AddResultAdsCnt()
	{
		int		nCnt = GetResultAdsCnt();

		++nCnt;
		SetResultAdsCnt(nCnt);

		return nCnt;
	}

	public static void	SetNextAdsTime(long lTime)
	{
		m_lNextAdsTime = lTime;
		SecurityPlayerPrefs.SetLong("NextAdsTime", m_lNextAdsTime);
	}
	public static long	AddNextAdsTime()
	{
		// The deadline is the current UTC tick count plus the ticks TRLib.Convert.Second2Ticks
		// gives for 300 seconds. It is saved and returned, so callers compare it against
		// DateTime.UtcNow.Ticks.
		m_lNextAdsTime = System.DateTime.UtcNow.Ticks + TRLib.Convert.Second2Ticks(300);
		SecurityPlayerPrefs.SetLong("NextAdsTime", m_lNextAdsTime);

		return m_lNextAdsTime;
	}
	public static long	GetNextAdsTime()
	{
		return m_lNextAdsTime;
	}

	public static void	SetPlayAppCnt(int nCnt)
	{
		m_nPlayAppCnt = nCnt;
		SecurityPlayerPrefs.SetInt("PlayAppCnt", m_nPlayAppCnt);
	}
	public static int	GetPlayAppCnt()
	{
		return m_nPlayAppCnt;
	}
	public static int	AddPlayAppCnt()
	{
		int		nCnt = GetPlayAppCnt();

		++nCnt;
		SetPlayAppCnt(nCnt);

		return nCnt;
	}

	public static void	SetGameOverTipStep(int nStep)
	{
		m_nGameOverTipStep = nStep;
		SecurityPlayerPrefs.SetInt("GameOverTipStep", m_nGameOverTipStep);
	}
	public static int	GetGameOverTipStep()
	{
		return m_nGameOverTipStep;
	}
	public static int	AddGameOverTipStep()
	{
		int		nStep = GetGameOverTipStep();

		++nStep;
		SetGameOverTipStep(nStep);

		return nStep;
	}

	public static void	SetReviewStat(int nStat)
	{
		m_nReviewStat = nStat;
		SecurityPlayerPrefs.SetInt("ReviewStat", m_nReviewStat);
	}
	public static int	GetReviewStat()
	{
		return m_nReviewStat;
	}

	public static void	SetUserName(string strName)
	{
		m_strUserName = strName;
		// The flag separates "never set" from "set"; passing null still marks the name as
		// initialised.
		m_bInitUserName = true;
	}
	public static string	GetUserName()
	{
		return m_strUserName;
	}
	public static bool	IsUserName()
	{
		return m_bInitUserName;
	}

	public static void	SetRewardPost(int nType, bool bReward)
	{
		string	strKey = string.Empty;
		int		nReward = 0;

		// The reward state is persisted as 1 or 0.
		if (bReward == true)		nReward = 1;

		// Types other than Facebook and Twitter change neither in-memory flag.
		switch (nType)
		{
		case	(int)CSystemConfig.ESHARETYPE.FACEBOOK:
			strKey = "RewardPostFB";
			m_bIsRewardPostFB = bReward;
			break;
		case	(int)CSystemConfig.ESHARETYPE.TWITTER:
			strKey = "RewardPostTW";
			m_bIsRewardPostTW = bReward;
			break;
		}
		SecurityPlayerPrefs.SetInt(strKey, nReward);
	}
	public static bool	IsRewardPost(int nType)
	{
		// Unknown share types read as false.
		bool		bReward = false;

		switch (nType)
		{
		case	(int)CSystemConfig.ESHARETYPE.FACEBOOK:
			bReward = m_bIsRewardPostFB;
			break;
		case	(int)CSystemConfig.ESHARETYPE.TWITTER:
			bReward = m_bIsRewardPostTW;
			break;
		}

		return bReward;
	}

	public static void	SetDayCharacter(int nCharacterIdx)
	{
		m_nDayCharacter = nCharacterIdx;
		SecurityPlayerPrefs.SetInt("DayCharacter", m_nDayCharacter);
	}
	public static int	GetDayCharacter()
	{
		return m_nDayCharacter;
	}

	public static int	SetDayPoint()
	{
		// UnityEngine.Random.Range with int arguments excludes the upper bound, so this yields 300
		// to 500 inclusive. Each call re-rolls and nothing is persisted, and GetDayPoint returns
		// the last roll, or 0 before the first.
		m_nDayPoint = Random.Range(300, 501);
		return m_nDayPoint;
	}
	public static int	GetDayPoint()
	{
		return m_nDayPoint;
	}

	public static void	SetGameOverType(int nType)
	{
		m_nGameOverType = nType;
	}
	public static int	GetGameOverType()
	{
		return	m_nGameOverType;
	}

	public static void	SetEventCoin(float fBonus)
	{
		// Event coin is a float, so it uses the float encode/decode pair rather than the int pair.
		m_fEventCoin = CTRAntiMemoryHack.EncryptionFloat(fBonus);
	}
	public static float	GetEventCoin()
	{
		return	CTRAntiMemoryHack.DecryptionFloat(m_fEventCoin);
	}

	public static void	SetMultiUserName(string strUserName)
	{
		m_strMultiUserName = strUserName;
		SecurityPlayerPrefs.SetString("MultiUserName", strUserName);
	}
	public static string	GetMultiUserName()
	{
		return m_strMultiUserName;
	}

	public static void	SetMultiScore(int nScore)
	{
		m_nMultiScore = CTRAntiMemoryHack.EncryptionInt(nScore);
		SecurityPlayerPrefs.SetInt("MultiScore", nScore);
	}
	public static int	GetMultiScore()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nMultiScore);
	}
	public static int	AddMultiScore(int nScore)
	{
		// Negative amounts are accepted, and the sum is re-encoded and persisted through
		// SetMultiScore.
		int		nMultiScore = GetMultiScore();
		nMultiScore += nScore;

		SetMultiScore(nMultiScore);

		return	nMultiScore;
	}

	public static void	SetMultiType(int nType)
	{
		m_nMultiType = nType;
	}
	public static int	GetMultiType()
	{
		return m_nMultiType;
	}

	public static void	SetMultiFriendRoomName(string strRoomName)
	{
		m_strMultiFriendRoomName = strRoomName;
	}
	public static string	GetMultiFriendRoomName()
	{
		return	m_strMultiFriendRoomName;
	}

	public static void	SetRespawn(bool bRespawn)
	{
		m_bRespawn = bRespawn;
	}
	public static bool	IsRespawn()
	{
		return m_bRespawn;
	}

	public static int	GetStartItemCount()
	{
		return m_bIsStartItem.Length;
	}
	public static void	SetStartItem(int nIndex, bool bActive)
	{
		// Indices outside 0 to 2 throw IndexOutOfRangeException; the reader below has the same
		// bound.
		m_bIsStartItem[nIndex] = bActive;
	}
	public static bool	IsStartItem(int nIndex)
	{
		return m_bIsStartItem[nIndex];
	}

	public static void	SetCBIndex(int nIndex)
	{
		m_nGetCBIndex = nIndex;
		SecurityPlayerPrefs.SetInt("CBIndex", nIndex);
	}
	public static int	GetCBIndex()
	{
		return m_nGetCBIndex;
	}
}
