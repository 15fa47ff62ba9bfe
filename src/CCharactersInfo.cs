/*
 * Keeps each character's design data and the player's saved state for it in parallel static
 * arrays. Init creates every one of those arrays, so it has to run before any getter or setter.
 * Each setter writes its array slot first and then calls SecurityPlayerPrefs under a key built
 * from the index, so the value in memory and the saved value change together. The Add and Upgrade
 * methods read the current value, add to it and go through the matching setter.
 * GetCharacterStateInfoOption adds the design option and the player's option together, and
 * m_nLevelUpValue turns a stat and a bonus type into points.
 */
using UnityEngine;

/// <summary>
/// Static store of the characters: the design data set in Init, and the player's state per
/// character. Every setter saves under the key CLoadManager reads.
/// </summary>
public static class CCharactersInfo
{
	// Level-up bonus slot i is stat i.
	public enum STATS
	{
		SPEED,
		DAMPING,
		RETURNCOIN,
	}

	/// <summary>
	/// The position of each member is a column of m_nLevelUpValue: NORMAL 0, LUCKY 1, ULTRA 2.
	/// </summary>
	public enum LEVELUPTYPE
	{
		NORMAL,
		LUCKY,
		ULTRA,
	}

	private struct CharacterData
	{
		public int		m_nSpeed;			// base value for Config.GetSpeedValue
		public int		m_nDamping;			// base value for Config.GetDampingValue
		public int		m_nUnlockPrice;
		/// <summary>
		/// Every entry from Init has 5 slots, and GetCharacterStateInfoOption indexes this array
		/// and m_nOption with the same nOption, so nOption must stay below both 5 and
		/// Config.GetMaxOptionCnt().
		/// </summary>
		public int[]	m_nOption;			// 2 slow motion, 3 lives (again count), 4 brakes
	}

	/// <summary>
	/// Sized by Config.GetMaxCharacterCnt(), but Init fills only the first 24 entries; any slot
	/// past that keeps zero stats, price 0 and a null option array.
	/// </summary>
	private static CharacterData[]	m_arrCharacterData;

	/// <summary>
	/// Indexed by character, like every state array below it; the whole character count is
	/// allocated in Init.
	/// </summary>
	private static bool[]		m_bLock;
	private static int[]		m_nSpeedLv;
	private static int[]		m_nDampingLv;
	private static int[]		m_nRebirthCnt;
	private static int[,]		m_nOption;
	private static int[]		m_nGetCnt;
	private static int[]		m_nLevelUpCnt;
	/// <summary>
	/// The second dimension has one column per STATS row, which is 3 because of the table below.
	/// </summary>
	private static int[,]		m_nLevelUpStats;

	// Level-up bonus by [STATS, LEVELUPTYPE]: speed and damping points, coins back.
	private static int[,]		m_nLevelUpValue = new int[3, 3] { { 1, 2, 3 }, { 1, 2, 3 }, { 30, 60, 100 } };

	public static void	Init()
	{
		int		nCnt = Config.GetMaxCharacterCnt();

		m_arrCharacterData = new CharacterData[nCnt];
		m_bLock = new bool[nCnt];
		m_nSpeedLv = new int[nCnt];
		m_nDampingLv = new int[nCnt];
		m_nRebirthCnt = new int[nCnt];
		m_nOption = new int[nCnt, Config.GetMaxOptionCnt()];
		m_nGetCnt = new int[nCnt];
		m_nLevelUpCnt = new int[nCnt];
		// The width comes from the row count of m_nLevelUpValue, so a new STATS row must also get
		// a row in that table.
		m_nLevelUpStats = new int[nCnt, m_nLevelUpValue.GetLength(0)];

		int		nIndex = 0;

		// speed, damping, unlock price, options { -, -, slow motion, lives, brakes }
		m_arrCharacterData[nIndex++] = SetCharacterData(0, 0, 0, new int[5] { 0, 0, 0, 0, 0 });	// the starter
		m_arrCharacterData[nIndex++] = SetCharacterData(0, 1, 300, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 0, 300, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(0, 2, 500, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 1, 500, new int[5] { 0, 0, 0, 1, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(2, 0, 700, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 1, 800, new int[5] { 0, 0, 0, 0, 0 });	// stronger boost (CGamePlayManager)
		m_arrCharacterData[nIndex++] = SetCharacterData(0, 2, 800, new int[5] { 0, 0, 0, 0, 3 });
		m_arrCharacterData[nIndex++] = SetCharacterData(2, 1, 1000, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 2, 1000, new int[5] { 0, 0, 1, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(3, 0, 1200, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(0, 3, 1200, new int[5] { 0, 0, 0, 1, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(2, 2, 1500, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 3, 1500, new int[5] { 0, 0, 0, 0, 3 });
		m_arrCharacterData[nIndex++] = SetCharacterData(3, 1, 1800, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(2, 3, 1800, new int[5] { 0, 0, 1, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(3, 2, 2000, new int[5] { 0, 0, 0, 0, 5 });
		m_arrCharacterData[nIndex++] = SetCharacterData(2, 2, 2000, new int[5] { 0, 0, 0, 0, 0 });	// 300 start points (CGamePlayManager)
		m_arrCharacterData[nIndex++] = SetCharacterData(4, 1, 2500, new int[5] { 0, 0, 0, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(1, 4, 2500, new int[5] { 0, 0, 0, 2, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(4, 2, 3000, new int[5] { 0, 0, 1, 0, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(3, 3, 3000, new int[5] { 0, 0, 0, 1, 3 });
		m_arrCharacterData[nIndex++] = SetCharacterData(4, 3, 3500, new int[5] { 0, 0, 0, 1, 0 });
		m_arrCharacterData[nIndex++] = SetCharacterData(4, 4, 4000, new int[5] { 0, 0, 0, 2, 5 });
	}

	private static CharacterData	SetCharacterData(int nSpeed, int nDamping, int nUnlockPrice, int[] nOption)
	{
		CharacterData	cData;

		cData.m_nSpeed = nSpeed;
		cData.m_nDamping = nDamping;
		cData.m_nUnlockPrice = nUnlockPrice;
		cData.m_nOption = nOption;

		return cData;
	}

	public static string	GetCharacterName(int nIndex)
	{
		return CLanguageManager.GetLanguage("charactername_" + nIndex.ToString("0000"));
	}
	public static string	GetCharacterContent(int nIndex)
	{
		return CLanguageManager.GetLanguage("charactercontent_" + nIndex.ToString("0000"));
	}
	public static int	GetCharacterSpeed(int nIndex)
	{
		return m_arrCharacterData[nIndex].m_nSpeed;
	}
	public static int	GetCharacterDamping(int nIndex)
	{
		return m_arrCharacterData[nIndex].m_nDamping;
	}
	public static int	GetCharacterUnlockPrice(int nIndex)
	{
		return m_arrCharacterData[nIndex].m_nUnlockPrice;
	}

	/// <summary>
	/// nLock is the saved form: 1 locked, 0 unlocked.
	/// </summary>
	public static void	SetCharacterStateInfo(int nIndex, int nLock, int nSpeedLv, int nDampingLv, int nRebirthCnt)
	{
		// Any nonzero nLock counts as locked, not only 1.
		SetCharacterStateInfoLock(nIndex, nLock != 0);
		SetCharacterStateInfoSpeedLv(nIndex, nSpeedLv);
		SetCharacterStateInfoDampingLv(nIndex, nDampingLv);
		SetCharacterStateInfoRebirthCnt(nIndex, nRebirthCnt);
	}

	public static void	SetCharacterStateInfoLock(int nIndex, bool bLock)
	{
		// Character 0 is the starter: it stays unlocked from the first launch on.
		if (nIndex == 0)		bLock = false;

		// A saved 1 for character 0 is turned to false before it is stored, so both the array and
		// the saved key hold 0.
		m_bLock[nIndex] = bLock;
		// The index is padded to four digits, so character 3 is saved as "CharacterLock0003".
		SecurityPlayerPrefs.SetInt("CharacterLock" + nIndex.ToString("0000"), bLock ? 1 : 0);
	}
	public static bool	GetCharacterStateInfoLock(int nIndex)
	{
		return m_bLock[nIndex];
	}

	private static void	SetCharacterStateInfoSpeedLv(int nIndex, int nLv)
	{
		m_nSpeedLv[nIndex] = nLv;
		SecurityPlayerPrefs.SetInt("CharacterSpeedLv" + nIndex.ToString("0000"), nLv);
	}
	public static int	GetCharacterStateInfoSpeedLv(int nIndex)
	{
		return m_nSpeedLv[nIndex];
	}
	/// <summary>
	/// There is no cap: a character at speed level 2 gets level 3 written and returned, however
	/// high the level already is.
	/// </summary>
	public static int	UpgradeCharacterStateInfoSpeedLv(int nIndex)
	{
		int		nLv = GetCharacterStateInfoSpeedLv(nIndex) + 1;

		SetCharacterStateInfoSpeedLv(nIndex, nLv);

		return nLv;
	}

	private static void	SetCharacterStateInfoDampingLv(int nIndex, int nLv)
	{
		m_nDampingLv[nIndex] = nLv;
		SecurityPlayerPrefs.SetInt("CharacterDampingLv" + nIndex.ToString("0000"), nLv);
	}
	public static int	GetCharacterStateInfoDampingLv(int nIndex)
	{
		return m_nDampingLv[nIndex];
	}
	/// <summary>
	/// Works the same way as the speed upgrade. It returns the new damping level after it has been
	/// saved.
	/// </summary>
	public static int	UpgradeCharacterStateInfoDampingLv(int nIndex)
	{
		int		nLv = GetCharacterStateInfoDampingLv(nIndex) + 1;

		SetCharacterStateInfoDampingLv(nIndex, nLv);

		return nLv;
	}

	private static void	SetCharacterStateInfoRebirthCnt(int nIndex, int nCnt)
	{
		m_nRebirthCnt[nIndex] = nCnt;
		SecurityPlayerPrefs.SetInt("CharacterRebirthCnt" + nIndex.ToString("0000"), nCnt);
	}
	public static int	GetCharacterStateInfoRebirthCnt(int nIndex)
	{
		return m_nRebirthCnt[nIndex];
	}

	public static void	SetCharacterStateInfoOption(int nIndex, int nOption, int nValue)
	{
		m_nOption[nIndex, nOption] = nValue;
		// Both parts are padded, so character 5 option 3 is saved as "CharacterOption0005_003".
		SecurityPlayerPrefs.SetInt("CharacterOption" + nIndex.ToString("0000") + "_" + nOption.ToString("000"), nValue);
	}
	/// <summary>
	/// The design option plus what the player's state adds to it.
	/// </summary>
	public static int	GetCharacterStateInfoOption(int nIndex, int nOption)
	{
		// Character 4 has a design value of 1 in option 3 (lives); with 1 saved for the player,
		// this returns 2.
		return m_arrCharacterData[nIndex].m_nOption[nOption] + m_nOption[nIndex, nOption];
	}

	// How many times the gacha gave this character. The key keeps the unpadded index.
	public static void	SetGetCharacterCnt(int nIndex, int nCnt)
	{
		m_nGetCnt[nIndex] = nCnt;
		// Character 7 is saved as "GetCharacterCnt7", unlike the four-digit keys used elsewhere.
		SecurityPlayerPrefs.SetInt("GetCharacterCnt" + nIndex.ToString(), nCnt);
	}
	public static int	AddGetCharacterCnt(int nIndex)
	{
		// Reads the array directly, so the count goes up by one from whatever the last set or load
		// left there.
		int		nCnt = m_nGetCnt[nIndex] + 1;

		SetGetCharacterCnt(nIndex, nCnt);

		return nCnt;
	}

	// How many level-up bonuses were chosen. The key keeps the unpadded index.
	public static void	SetCharacterLevelUpCnt(int nIndex, int nCnt)
	{
		m_nLevelUpCnt[nIndex] = nCnt;
		SecurityPlayerPrefs.SetInt("CharacterLevelUpCnt" + nIndex.ToString(), nCnt);
	}
	public static int	AddCharacterLevelUpCnt(int nIndex)
	{
		int		nCnt = m_nLevelUpCnt[nIndex] + 1;

		SetCharacterLevelUpCnt(nIndex, nCnt);

		return nCnt;
	}

	public static int	GetLevelUpStateTypeLength(int nIndex)
	{
		// nIndex is not used; the result is the column count shared by all characters, which is 3.
		return m_nLevelUpStats.GetLength(1);
	}
	public static void	SetLevelUpStats(int nIndex, int nStat, int nValue)
	{
		m_nLevelUpStats[nIndex, nStat] = nValue;
		// The index gets four digits and the stat two, with no separator, so character 12 stat 2
		// is saved as "LevelUpStats001202".
		SecurityPlayerPrefs.SetInt("LevelUpStats" + nIndex.ToString("0000") + nStat.ToString("00"), nValue);
	}
	public static int	GetLevelUpStats(int nIndex, int nStat)
	{
		return m_nLevelUpStats[nIndex, nStat];
	}
	public static int	AddLevelUpStats(int nIndex, int nStat, int nValue)
	{
		// Example: a speed total of 1 plus a LUCKY bonus of 2 (GetLevelUpValue(0, 1)) saves and
		// returns 3.
		int		nSum = GetLevelUpStats(nIndex, nStat) + nValue;

		SetLevelUpStats(nIndex, nStat, nSum);

		return nSum;
	}

	public static int	GetLevelUpValue(int nStat, int nType)
	{
		// Example: (2, 2), RETURNCOIN with ULTRA, returns 100; an index of 3 or more in either
		// place throws.
		return m_nLevelUpValue[nStat, nType];
	}
}
