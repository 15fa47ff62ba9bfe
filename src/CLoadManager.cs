/*
 * Restores saved progress at startup. Awake first calls Config.Init and CLanguageManager.Init,
 * then reads each value through SecurityPlayerPrefs and passes it to the static CUserInfo,
 * CCharactersInfo, CBlockBonusInfo and CAchievementsInfo stores. A missing key yields the default
 * given in its Get call, so a fresh install gets zeros, a CharacterLock of 1 and the name "00".
 * Each Info store's init runs before its per-index setters, and the loops take their bounds from
 * Config, so Config.Init must come first.
 */
using UnityEngine;

public class CLoadManager : MonoBehaviour
{
    /// <summary>
    /// Unity runs Awake for the scene's objects before their Start, so other scripts can read the
    /// loaded values from Start on.
    /// </summary>
    void Awake()
    {
        // Both are scratch variables, overwritten by each read before use.
        int nValue = 0;
        string strKey = string.Empty;

        Config.Init();
        CLanguageManager.Init();

        //게임에서 사용할 값 로드
        nValue = SecurityPlayerPrefs.GetInt("GameLevel", 0);
        CUserInfo.SetGameLevel(nValue);

        // The flag is stored as an int: 0 gives false, and any other value, negatives included,
        // gives true.
        nValue = SecurityPlayerPrefs.GetInt("FreeGift", 0);
        if(nValue == 0)
        {
            CUserInfo.SetFreeGift(false);
        }
        else
        {
            CUserInfo.SetFreeGift(true);
        }

        nValue = SecurityPlayerPrefs.GetInt("ResultAdsCnt", 0);
        CUserInfo.SetResultAdsCnt(nValue);

        // Unlike the other values this one is read as a long, defaulting to 0.
        CUserInfo.SetNextAdsTime(SecurityPlayerPrefs.GetLong("NextAdsTime", 0));

        nValue = SecurityPlayerPrefs.GetInt("BestScoreEasy", 0);
        CUserInfo.SetBestScoreEasy(nValue);

        nValue = SecurityPlayerPrefs.GetInt("BestScoreArcade", 0);
        CUserInfo.SetBestScoreArcade(nValue);

        nValue = SecurityPlayerPrefs.GetInt("PlayAppCnt", 0);
        CUserInfo.SetPlayAppCnt(nValue);

        nValue = SecurityPlayerPrefs.GetInt("GameOverTipStep", 0);
        CUserInfo.SetGameOverTipStep(nValue);

        nValue = SecurityPlayerPrefs.GetInt("ReviewStat", 0);
        CUserInfo.SetReviewStat(nValue);

        // Same 0/nonzero to bool mapping as FreeGift, stored under the share type's index.
        nValue = SecurityPlayerPrefs.GetInt("RewardPostFB", 0);  //facebook
        if (nValue == 0)
        {
            CUserInfo.SetRewardPost((int)CSystemConfig.ESHARETYPE.FACEBOOK, false);
        }
        else
        {
            CUserInfo.SetRewardPost((int)CSystemConfig.ESHARETYPE.FACEBOOK, true);
        }

        nValue = SecurityPlayerPrefs.GetInt("RewardPostTW", 0);  //twitter
        if (nValue == 0)
        {
            CUserInfo.SetRewardPost((int)CSystemConfig.ESHARETYPE.TWITTER, false);
        }
        else
        {
            CUserInfo.SetRewardPost((int)CSystemConfig.ESHARETYPE.TWITTER, true);
        }

        nValue = SecurityPlayerPrefs.GetInt("DayCharacter", 0);  //character of day
        CUserInfo.SetDayCharacter(nValue);

        strKey = SecurityPlayerPrefs.GetString("MultiUserName", "00");
        CUserInfo.SetMultiUserName(strKey);

        nValue = SecurityPlayerPrefs.GetInt("MultiScore", 0);
        CUserInfo.SetMultiScore(nValue);

        //cube character
        CCharactersInfo.Init();
        // Both stores are initialized before the loops below set entries by index.
        CBlockBonusInfo.InitBlockBonusInfo();
        nValue = SecurityPlayerPrefs.GetInt("MomDistanceLv", 0);
        CUserInfo.SetMomDistanceLv(nValue);
        nValue = SecurityPlayerPrefs.GetInt("UsingCharacter", 0);
        CUserInfo.SetUsingCharacter(nValue);
        for (int i = 0; i < Config.GetMaxCharacterCnt(); ++i)
        {
            // The character index is padded to four digits, so character 7 reads
            // "CharacterLock0007"; only the lock defaults to 1, the other stats to 0.
            strKey = "CharacterLock" + i.ToString("0000");
            int nCharacterLock = SecurityPlayerPrefs.GetInt(strKey, 1);

            strKey = "CharacterSpeedLv" + i.ToString("0000");
            int nCharacterSpeedLv = SecurityPlayerPrefs.GetInt(strKey, 0);
            strKey = "CharacterDampingLv" + i.ToString("0000");
            int nCharacterDampingLv = SecurityPlayerPrefs.GetInt(strKey, 0);
            strKey = "CharacterRebirthCnt" + i.ToString("0000");
            int nCharacterRebirthCnt = SecurityPlayerPrefs.GetInt(strKey, 0);
            CCharactersInfo.SetCharacterStateInfo(i, nCharacterLock, nCharacterSpeedLv, nCharacterDampingLv, nCharacterRebirthCnt);

            // These two keys use the unpadded index, so character 7 reads "GetCharacterCnt7";
            // adding padding here would stop existing saved values from being found.
            strKey = "GetCharacterCnt" + i.ToString();
            nValue = SecurityPlayerPrefs.GetInt(strKey, 0);
            CCharactersInfo.SetGetCharacterCnt(i, nValue);

            strKey = "CharacterLevelUpCnt" + i.ToString();
            nValue = SecurityPlayerPrefs.GetInt(strKey, 0);
            CCharactersInfo.SetCharacterLevelUpCnt(i, nValue);

            // The slot count comes from each character; the key joins a four-digit character and a
            // two-digit slot, so character 3, slot 5 reads "LevelUpStats000305".
            for (int j = 0; j < CCharactersInfo.GetLevelUpStateTypeLength(i); ++j)
            {
                strKey = "LevelUpStats" + i.ToString("0000") + j.ToString("00");
                nValue = SecurityPlayerPrefs.GetInt(strKey, 0);
                CCharactersInfo.SetLevelUpStats(i, j, nValue);
            }

            for (int j = 0; j < Config.GetMaxOptionCnt(); ++j)
            {
                // Option keys put an underscore between the parts: character 3, option 12 reads
                // "CharacterOption0003_012".
                strKey = "CharacterOption" + i.ToString("0000") + "_" + j.ToString("000");
                nValue = SecurityPlayerPrefs.GetInt(strKey, 0);
                CCharactersInfo.SetCharacterStateInfoOption(i, j, nValue);
            }
        }

        //cube block bonus
        nValue = SecurityPlayerPrefs.GetInt("CBIndex", 0);
        CUserInfo.SetCBIndex(nValue);
        for (int i = 0; i < Config.GetBlockBonusCnt(); ++i)
        {
            // The index is padded to three digits, so bonus 4 reads "BlockBonus004".
            string strBlockBonus = "BlockBonus" + i.ToString("000");
            int nBlockBonusLevel = SecurityPlayerPrefs.GetInt(strBlockBonus, 0);
            CBlockBonusInfo.SetBlockBonusLevel(i, nBlockBonusLevel);
        }
        // The bound here is a fixed 8 rather than a Config count, giving keys "BlockCnt00" through
        // "BlockCnt07".
        for (int j = 0; j < 8; ++j)
        {
            string strBlockCnt = "BlockCnt" + j.ToString("00");
            nValue = SecurityPlayerPrefs.GetInt(strBlockCnt, 0);
            CBlockBonusInfo.SetBlockCnt(j, nValue);
        }

        //Achievement
        CAchievementsInfo.InitAchievementData();
        // Keys "AchievementValue000", "AchievementValue001" and on, one per achievement.
        for (int i = 0; i < Config.GetAchievementCnt(); ++i )
        {
            string strAchievementKey;
            int nAchievementValue;
            int nAchievementLevel;
            
            strAchievementKey = "AchievementValue" + i.ToString("000");
            nAchievementValue = SecurityPlayerPrefs.GetInt(strAchievementKey, 0);
            CAchievementsInfo.SetAchievementValue(i, nAchievementValue);

            // The level key uses the same three-digit padding as the value key, so achievement 2
            // reads "AchievementLevel002".
            strAchievementKey = "AchievementLevel" + i.ToString("000");
            nAchievementLevel = SecurityPlayerPrefs.GetInt(strAchievementKey, 0);
            CAchievementsInfo.SetAchievementLevel(i, nAchievementLevel); 
        }
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
