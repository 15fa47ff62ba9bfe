/*
 * Supplies fixed game tuning values through static getters: counts, level caps, prices, speed and
 * damping formulas, ad prices and build flags. Init restores the counts and caps, fills the
 * start-item costs and encodes the price and speed/damping base fields with CTRAntiMemoryHack. The
 * matching getters decode those fields on every call, so Init has to run before they are used. The
 * live flag overrides the ads and never-die switches.
 */
using UnityEngine;

public static class Config
{
	// @@@@ Config Live/Test Start @@@@
	private static bool		m_bIsLive = true;
	private static bool		m_bIsAds = true;
	// @@@@ Config Live/Test End   @@@@

	private static bool		m_bIsNeverDie = false;

	private static bool		m_bIsIndia = false;				// @@@ Config Live/Test @@@

	private static string	m_strVer = "1.25.039";
	private static int		m_nVer = 1250390;

	private static int		m_nEventCnt = 1;

	private static int		m_nCharactersCnt = 24;
	private static int		m_nStagesCnt = 7;

	private static int		m_nMaxMomDistanceLv = 10;
	private static int		m_nMomDistanceLvPrice = 120;

	private static int		m_nMaxSpeedLv = 5;
	private static int		m_nMaxDampingLv = 5;

	private static int		m_nMaxOptionCnt = 5;

	private static int		m_nLvPrice = 25;

	private static float	m_fDefaultSpeed = 4.5f;
	private static float	m_fSpeedValue = 0.3f;

	private static float	m_fDefaultDamping = 4f;
	private static float	m_fDampingValue = 0.4f;

	private static float	m_fArcadeDefaultSpeed = 6f;

	private static float	m_fMaxCopCarSpeed = 6f;

	private static int		m_nAdsPriceGood = 100;
	private static int		m_nAdsPrice = 30;

	private static int		m_nBlockBonusCnt = 4;

	private static int		m_nAchievementCnt = 8;

	private static int[]	m_nStartItemCoin = new int[3];

	public static void	Init()
	{
		m_nCharactersCnt = 24;
		m_nStagesCnt = 7;

		m_nMaxMomDistanceLv = 10;
		m_nMaxSpeedLv = 5;
		m_nMaxDampingLv = 5;
		m_nMaxOptionCnt = 5;

		m_fMaxCopCarSpeed = 6f;

		m_nAdsPriceGood = 100;
		m_nAdsPrice = 30;

		m_nBlockBonusCnt = 4;

		// The ".India" suffix is appended to the existing string on each Init call.
		if (IsIndia() == true)						m_strVer = m_strVer + ".India";	

		// Start-item costs are set only here; before Init every entry reads 0.
		m_nStartItemCoin[0] = 30;
		m_nStartItemCoin[1] = 15;
		m_nStartItemCoin[2] = 10;

		// From here on these fields hold encoded values, and only the getters that decode them may
		// read them.
		m_nMomDistanceLvPrice = CTRAntiMemoryHack.EncryptionInt(m_nMomDistanceLvPrice);
		m_nLvPrice = CTRAntiMemoryHack.EncryptionInt(m_nLvPrice);
		m_fDefaultSpeed = CTRAntiMemoryHack.EncryptionFloat(m_fDefaultSpeed);
		m_fSpeedValue = CTRAntiMemoryHack.EncryptionFloat(m_fSpeedValue);
		m_fDefaultDamping = CTRAntiMemoryHack.EncryptionFloat(m_fDefaultDamping);
		m_fDampingValue = CTRAntiMemoryHack.EncryptionFloat(m_fDampingValue);
	}

	public static string	GetVer()
	{
		return m_strVer;
	}
	public static int		GetVerInt()
	{
		return m_nVer;
	}

	public static int	GetEventCnt()
	{
		return m_nEventCnt;
	}
	public static int	GetMaxCharacterCnt()
	{
		return m_nCharactersCnt;
	}
	public static int	GetStagesCnt()
	{
		return m_nStagesCnt;
	}

	public static int		GetMaxMomDistanceLv()
	{
		return m_nMaxMomDistanceLv;
	}
	public static int		GetMomDistanceLvPrice(int nLv)
	{
		int		nPrice = 0;
		int		nDecPrice = CTRAntiMemoryHack.DecryptionInt( m_nMomDistanceLvPrice);

		// The price grows linearly with level. With a base of 120, level 0 costs 120 and level 9
		// costs 1200.
		nPrice = nDecPrice * (nLv + 1);

		return nPrice;
	}

	public static int		GetMaxSpeedLv()
	{
		return m_nMaxSpeedLv;
	}
	public static int		GetMaxDampingLv()
	{
		return m_nMaxDampingLv;
	}
	public static int		GetLvPrice(int nLv, int nRebirthCnt)
	{
		int		nPrice = 0;
		int		nDecPrice = CTRAntiMemoryHack.DecryptionInt(m_nLvPrice);

		// Rebirths raise the price like extra levels. With a base of 25, level 2 with 1 rebirth
		// costs 25 × 4 = 100.
		nPrice = nDecPrice * (nLv + nRebirthCnt + 1);

		return nPrice;
	}

	public static float		GetLvSpeedValue()
	{
		return CTRAntiMemoryHack.DecryptionFloat(m_fSpeedValue);
	}
	public static float		GetLvDampingValue()
	{
		return CTRAntiMemoryHack.DecryptionFloat(m_fDampingValue);
	}

	public static float		GetSpeedValue(int nBaseValue, int nLv)
	{
		float		fDefaultSpeed = CTRAntiMemoryHack.DecryptionFloat(m_fDefaultSpeed);
		float		fSpeedValue = CTRAntiMemoryHack.DecryptionFloat(m_fSpeedValue);
		float		fTemp = nBaseValue + nLv;

		// Speed is the default plus the step times base plus level. For example, base 1 and level
		// 2 give 4.5 + 0.3 × 3 = 5.4.
		float		fSpeed = fDefaultSpeed + (fSpeedValue * fTemp);

		return	fSpeed;
	}

	public static float		GetDampingValue(int nBaseValue, int nLv)
	{
		float		fDefaultDamping = CTRAntiMemoryHack.DecryptionFloat(m_fDefaultDamping);
		float		fDampingValue = CTRAntiMemoryHack.DecryptionFloat(m_fDampingValue);
		float		fTemp = nBaseValue + nLv;

		// This uses the same formula as speed. For example, base 1 and level 2 give 4 + 0.4 × 3 =
		// 5.2.
		float		fDamping = fDefaultDamping + (fDampingValue * fTemp);

		return	fDamping;
	}

	public static float	GetMaxCopCarSpeed()
	{
		return m_fMaxCopCarSpeed;
	}
	public static int	GetMaxOptionCnt()
	{
		return m_nMaxOptionCnt;
	}

	public static bool	GetVerLive()
	{
		return m_bIsLive;
	}
	public static bool	GetIsAds()
	{
		// Live builds always show ads, whatever m_bIsAds holds.
		if (m_bIsLive == true)						return true;

		return m_bIsAds;
	}

	public static bool	IsNeverDie()
	{
		// Live builds never enable never-die, whatever m_bIsNeverDie holds.
		if (m_bIsLive == true)						return false;

		return	m_bIsNeverDie;
	}

	public static bool	IsIndia()
	{
		return m_bIsIndia;
	}

	public static int	GetAdsPrice(bool bGood = false)
	{
		if (bGood == true)		return m_nAdsPriceGood;
		return	m_nAdsPrice;
	}

	public static int	GetBlockBonusCnt()
	{
		return m_nBlockBonusCnt;
	}

	public static int	GetAchievementCnt()
	{
		return m_nAchievementCnt;
	}

	public static float	GetArcadeDefaultSpeed()
	{
		return m_fArcadeDefaultSpeed;
	}

	public static int	GetStartItemCoin(int nIndex)
	{
		// Valid indices are 0 to 2, giving 30, 15 and 10 after Init; others throw
		// IndexOutOfRangeException.
		return m_nStartItemCoin[nIndex];
	}
}
