using UnityEngine;

/// <summary>
/// Static store of the achievements: the design data set in InitAchievementData, and the
/// player's progress and level per achievement, saved under the keys CLoadManager reads.
/// Indices follow CSystemConfig.EACHIEVEMENT: 4 is plays with today's character, 6 coins earned.
/// </summary>
public static class CAchievementsInfo
{
	private struct AchievementData
	{
		public string	m_strComment;		// language key
		public int[]	m_nNextValue;		// target to reach from each level
		public int		m_nMaxLevel;
		public int		m_nRewardType;		// block type 0..7
		public int		m_nRewardValue;		// blocks given per claim
	}

	private static AchievementData[]	m_arrAchievementData;

	private static int[]		m_nAchievementValue;
	private static int[]		m_nAchievementLevel;

	public static void	InitAchievementData()
	{
		int		nCnt = Config.GetAchievementCnt();

		m_arrAchievementData = new AchievementData[nCnt];
		m_nAchievementValue = new int[nCnt];
		m_nAchievementLevel = new int[nCnt];

		int		nIndex = 0;

		// MON_EASY : runs in easy mode
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement000", new int[5] { 5, 20, 50, 100, 200 }, 5, 0, 1);
		++nIndex;
		// SCORE_EASY : points in easy mode
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement001", new int[5] { 3000, 10000, 30000, 100000, 300000 }, 5, 1, 1);
		++nIndex;
		// MON_NORMAL : runs in normal mode
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement002", new int[5] { 5, 20, 50, 100, 200 }, 5, 2, 2);
		++nIndex;
		// SCORE_NORMAL : points in normal mode
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement003", new int[5] { 3000, 10000, 30000, 100000, 300000 }, 5, 3, 2);
		++nIndex;
		// runs with today's character
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement004", new int[5] { 3, 10, 30, 60, 100 }, 5, 4, 2);
		++nIndex;
		// boosts
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement005", new int[5] { 10, 50, 100, 300, 500 }, 5, 5, 2);
		++nIndex;
		// coins earned
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement006", new int[5] { 500, 2000, 5000, 10000, 30000 }, 5, 6, 3);
		++nIndex;
		// gacha draws
		m_arrAchievementData[nIndex] = SetAchievementData("Achievement007", new int[5] { 5, 10, 30, 50, 100 }, 5, 7, 3);
	}

	private static AchievementData	SetAchievementData(string strComment, int[] nNextValue, int nMaxLevel, int nRewardType, int nRewardValue)
	{
		AchievementData	cData;

		cData.m_strComment = strComment;
		cData.m_nNextValue = nNextValue;
		cData.m_nMaxLevel = nMaxLevel;
		cData.m_nRewardType = nRewardType;
		cData.m_nRewardValue = nRewardValue;

		return cData;
	}

	public static string	GetDataComment(int nIndex)
	{
		return CLanguageManager.GetLanguage(m_arrAchievementData[nIndex].m_strComment);
	}
	/// <summary>
	/// The target for the current level, or -2 once the max level is reached.
	/// </summary>
	public static int	GetDataAchievementNextValue(int nIndex)
	{
		int		nLevel = GetAchievementLevel(nIndex);

		if (nLevel >= GetDataMaxLevel(nIndex))			return -2;

		return m_arrAchievementData[nIndex].m_nNextValue[nLevel];
	}
	public static int	GetDataMaxLevel(int nIndex)
	{
		return m_arrAchievementData[nIndex].m_nMaxLevel;
	}
	public static int	GetDataRewardType(int nIndex)
	{
		return m_arrAchievementData[nIndex].m_nRewardType;
	}
	public static int	GetDataRewardValue(int nIndex)
	{
		return m_arrAchievementData[nIndex].m_nRewardValue;
	}

	public static void	SetAchievementValue(int nIndex, int nValue)
	{
		m_nAchievementValue[nIndex] = nValue;
		SecurityPlayerPrefs.SetInt("AchievementValue" + nIndex.ToString("000"), nValue);
	}
	public static int	GetAchievementValue(int nIndex)
	{
		return m_nAchievementValue[nIndex];
	}
	public static int	AddAchievementValue(int nIndex, int nValue)
	{
		int		nSum = GetAchievementValue(nIndex) + nValue;

		SetAchievementValue(nIndex, nSum);

		return nSum;
	}

	public static void	SetAchievementLevel(int nIndex, int nLevel)
	{
		m_nAchievementLevel[nIndex] = nLevel;
		SecurityPlayerPrefs.SetInt("AchievementLevel" + nIndex.ToString("000"), nLevel);
	}
	public static int	GetAchievementLevel(int nIndex)
	{
		return m_nAchievementLevel[nIndex];
	}
}
