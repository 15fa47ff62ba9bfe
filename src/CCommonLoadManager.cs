/*
 * Loads saved player data at startup: it resets the shared CSystemConfig state, then copies each
 * value read through SecurityPlayerPrefs into it. Because this runs in Awake, the values are in
 * place before Start methods such as CCommonUIManager's coin label read them.
 */
using UnityEngine;

public class CCommonLoadManager : MonoBehaviour
{
	void Awake()
	{
		int		nTemp = 0;
		long	lTemp = 0;

		// Runs before any setter, so the loaded values replace the defaults instead of being reset
		// afterwards.
		CSystemConfig.InitSystemConfig();

		nTemp = SecurityPlayerPrefs.GetInt("Coin", 0);
		CSystemConfig.SetCoin(nTemp);
		// Flags are stored as ints: 0 means off and any other value means on. The fallback 1 makes
		// a missing key mean on.
		nTemp = SecurityPlayerPrefs.GetInt("Sound", 1);
		if (nTemp == 0)
		{
			CSystemConfig.SetSound(false);
		}
		else
		{
			CSystemConfig.SetSound(true);
		}
		nTemp = SecurityPlayerPrefs.GetInt("Voice", 1);
		if (nTemp == 0)
		{
			CSystemConfig.SetVoice(false);
		}
		else
		{
			CSystemConfig.SetVoice(true);
		}

		lTemp = SecurityPlayerPrefs.GetLong("NextAdsTime", 0);
		CSystemConfig.SetNextAdsTime(lTemp);
		nTemp = SecurityPlayerPrefs.GetInt("FreeIndex", 0);
		CSystemConfig.SetFreeIndex(nTemp);
		nTemp = SecurityPlayerPrefs.GetInt("WatchAds", 0);
		CSystemConfig.SetWatchAds(nTemp);

		nTemp = SecurityPlayerPrefs.GetInt("Rank", 0);
		CSystemConfig.SetNowRank(nTemp);
		nTemp = SecurityPlayerPrefs.GetInt("RankEasy", 0);
		CSystemConfig.SetNowEasyRank(nTemp);
		nTemp = SecurityPlayerPrefs.GetInt("RankSponsor", 0);
		CSystemConfig.SetNowSponsorRank(nTemp);

		nTemp = SecurityPlayerPrefs.GetInt("BestScore", 0);
		CSystemConfig.SetBestScore(nTemp);
		nTemp = SecurityPlayerPrefs.GetInt("TotalPlayCnt", 0);
		CSystemConfig.SetTotalPlayCnt(nTemp);
		// The daily play count is not read from storage and starts at 0 on every launch.
		CSystemConfig.SetTodayPlayCnt(0);

		// 2018. 11. 4
		nTemp = SecurityPlayerPrefs.GetInt("ConsoleLv", 1);
		CSystemConfig.SetConsoleLv(nTemp);

		// 2019. 01. 21
		nTemp = SecurityPlayerPrefs.GetInt("GamePlayLogin", 0);
		if (nTemp == 0)
		{
			CSystemConfig.SetGamePlayLogin(false);
		}
		else
		{
			CSystemConfig.SetGamePlayLogin(true);
		}

		for (int i = 0; i < CSystemConfig.GetBuyCoinCntLength(); i++)
		{
			// Builds two-digit keys. For example, i = 3 gives "BuyCoinCnt03", and 0 gives
			// "BuyCoinCnt00".
			string strTemp = "BuyCoinCnt" + i.ToString("00");
			nTemp = SecurityPlayerPrefs.GetInt(strTemp, 0);
			CSystemConfig.SetBuyCoinCnt(i, nTemp);
		}

		//2019.09. 4
		nTemp = SecurityPlayerPrefs.GetInt("DayOfYear", 0);
		CSystemConfig.SetDayOfYear(nTemp);
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
