/*
 * Holds the static tables and player progress for block bonuses. InitBlockBonusInfo must run
 * first: it calls Init to allocate the arrays and then fills four fixed bonus entries. The level
 * and count setters update memory and also write the new value to SecurityPlayerPrefs. Per-colour
 * block counts are kept in memory only in the form returned by CTRAntiMemoryHack.EncryptionInt and
 * are read back through DecryptionInt. Current bonus values and upgrade costs are derived from the
 * current level and each entry's tables.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CBlockBonusInfo : MonoBehaviour
{
    public static BlockBonusData[] m_arrBlockBonusData;
    public static int[] m_nBlockLevel;
    public static int[] m_nBlockCnt;

    /// <summary>
    /// Resets all state through Init, then writes entries 0 to 3, so GetBlockBonusCnt must return
    /// at least 4. Each array literal must match the constant BLOCK_BONUS_COND_MAX, which is 4.
    /// Only the first nNeedBlockTypeCnt slots name required block types, and the trailing zeros pad
    /// out the fixed length. Each bonus table has 11 values, one for each level from 0 to 10.
    /// </summary>
    public static void InitBlockBonusInfo()
    {
        Init();

        int nIndex = 0;

        int nNeedBlockTypeCnt = 0;
        // Each entry gets newly allocated arrays because the stored struct keeps references to
        // them, not copies.
        int[] nNeedBlockType = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 0, 1, 2, 0 };
        int[] nNeedBlockCnt = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 1, 1, 1, 0 };
        int[] nBonusValue = new int[11] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        int nMaxLevel = 10;
        nNeedBlockTypeCnt = 3;

        m_arrBlockBonusData[nIndex] = SetBlockBonusData(nIndex, nNeedBlockTypeCnt, nNeedBlockType, nNeedBlockCnt, nBonusValue, nMaxLevel);
        ++nIndex;

        nNeedBlockTypeCnt = 3; 
        nNeedBlockType = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 4, 5, 6, 0 };
        nNeedBlockCnt = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 1, 1, 1, 0 };
        nBonusValue = new int[11] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        nMaxLevel = 10;
        m_arrBlockBonusData[nIndex] = SetBlockBonusData(nIndex, nNeedBlockTypeCnt, nNeedBlockType, nNeedBlockCnt, nBonusValue, nMaxLevel);
        ++nIndex;

        nNeedBlockTypeCnt = 1;
        nNeedBlockType = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 3, 0, 0, 0 };
        nNeedBlockCnt = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 1, 0, 0, 0 };
        nBonusValue = new int[11] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        nMaxLevel = 10;
        m_arrBlockBonusData[nIndex] = SetBlockBonusData(nIndex, nNeedBlockTypeCnt, nNeedBlockType, nNeedBlockCnt, nBonusValue, nMaxLevel);
        ++nIndex;

        nNeedBlockTypeCnt = 1;
        nNeedBlockType = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 7, 0, 0, 0 };
        nNeedBlockCnt = new int[CSystemConfig.BLOCK_BONUS_COND_MAX] { 1, 0, 0, 0 };
        nBonusValue = new int[11] { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };
        nMaxLevel = 10;
        m_arrBlockBonusData[nIndex] = SetBlockBonusData(nIndex, nNeedBlockTypeCnt, nNeedBlockType, nNeedBlockCnt, nBonusValue, nMaxLevel);
    }
    public static void Init()
    {
        // Level slots correspond one to one with bonus entries.
        m_arrBlockBonusData = new BlockBonusData[Config.GetBlockBonusCnt()];
        m_nBlockLevel = new int[Config.GetBlockBonusCnt()];
        // There is one count slot per colour index, 0 to 7.
        m_nBlockCnt = new int[8];
    }

    public static BlockBonusData SetBlockBonusData(int nIndex, int nNeedBlockTypeCnt, int[] nNeedBlockType, int[] nNeedBlockCnt, int[] nBonusValue, int nMaxLevel = 10)
    {
        // BlockBonusData is a struct, so every field is assigned before the local is returned by
        // value.
        BlockBonusData cBlockBonusData;
        cBlockBonusData.m_nIndex = nIndex;
        cBlockBonusData.m_nNeedBlockTypeCnt = nNeedBlockTypeCnt;
        cBlockBonusData.m_nNeedBlockType = nNeedBlockType;
        cBlockBonusData.m_nNeedBlockCnt = nNeedBlockCnt;
        cBlockBonusData.m_nBonusValue = nBonusValue;
        cBlockBonusData.m_nMaxLevel = nMaxLevel;
        return cBlockBonusData;
    }

    public static int GetBlockBonusLevel(int nIndex)
    {
        return m_nBlockLevel[nIndex];
    }

    public static void SetBlockBonusLevel(int nIndex, int nLevel)
    {
        m_nBlockLevel[nIndex] = nLevel;

        // The index is padded to three digits, so index 2 gives the key "BlockBonus002".
        string strPlayerPrefsKey = "BlockBonus" + nIndex.ToString("000");
        SecurityPlayerPrefs.SetInt(strPlayerPrefsKey, nLevel);            
    }

    public static int UpgradeBlockBonusLevel(int nIndex)
    {
        // There is no cap here, so the stored level can go past m_nMaxLevel.
        int nNowLevel = GetBlockBonusLevel(nIndex) +1;
        SetBlockBonusLevel(nIndex, nNowLevel);
        return nNowLevel;
    }

    public static int GetBlockCnt(int nColorIndex)
    {
        return CTRAntiMemoryHack.DecryptionInt(m_nBlockCnt[nColorIndex]);
    }

    public static void SetBlockCnt(int nColorIndex, int nCount)
    {
        // The encoded form is kept in memory, while the plain count is written to prefs. The key
        // is padded to two digits, so index 5 gives "BlockCnt05".
        m_nBlockCnt[nColorIndex] = CTRAntiMemoryHack.EncryptionInt(nCount);

        string strPlayerPrefsKey = "BlockCnt" + nColorIndex.ToString("00");
        SecurityPlayerPrefs.SetInt(strPlayerPrefsKey, nCount);
    }

    public static int AddBlockCnt(int nColorIndex)
    {
        int nCount = GetBlockCnt(nColorIndex) + 1;
        SetBlockCnt(nColorIndex, nCount);

        return nCount;
    }

    public static int UseBlockCnt(int nColorIndex, int nUseCount)
    {
        int nCount = GetBlockCnt(nColorIndex);
        // When the stock is too small, the method returns -1 and leaves the count unchanged. For
        // example, with 5 blocks, using 3 leaves 2, while using 6 returns -1.
        if (nUseCount > nCount)
            return -1;

        int nResultCount = nCount - nUseCount;

        SetBlockCnt(nColorIndex, nResultCount);

        return nResultCount;
    }

    public static BlockBonusData GetBlockBonusData(int nIndex)
    {
        return m_arrBlockBonusData[nIndex];
    }

    public static int GetBlockBonusNeedBlockTypeCnt(int nIndex)
    {
        return GetBlockBonusData(nIndex).m_nNeedBlockTypeCnt;
    }

    public static int GetBlockBonusNeedBlockType(int nIndex, int nType)
    {
        return GetBlockBonusData(nIndex).m_nNeedBlockType[nType];
    }

    public static int GetBlockBonusNeedBlockCnt(int nIndex, int nFoodIndex)
    {
        return GetBlockBonusData(nIndex).m_nNeedBlockCnt[nFoodIndex];
    }

    public static int GetBlockBonusValue(int nIndex, int nValueIndex)
    {
        return GetBlockBonusData(nIndex).m_nBonusValue[nValueIndex];
    }

    public static int GetBlockBonusNowValue(int nIndex)
    {
        int nLevel = GetBlockBonusLevel(nIndex);

        // Levels above the maximum are clamped for reading. With a level of 12 and a maximum of
        // 10, the lookup uses index 10, which gives 1000 for entry 2.
        if (nLevel >= GetBlockMaxLevel(nIndex))
            nLevel = GetBlockMaxLevel(nIndex);

        int nValue = GetBlockBonusValue(nIndex, nLevel);
        return nValue;
    }

    public static int GetBlockMaxLevel(int nIndex)
    {
        return GetBlockBonusData(nIndex).m_nMaxLevel;
    }

    public static int GetNeedBlockCnt(int nIndex, int nFoodIndex, int nLevel)
    {
        int nNeedBlockCnt = GetBlockBonusNeedBlockCnt(nIndex, nFoodIndex);
        // The cost grows linearly with the level. At level 2 with a base need of 1, it costs 3
        // blocks.
        int nResultNeedBlockCnt = (nLevel + 1) * nNeedBlockCnt;
        return nResultNeedBlockCnt;
    }

}
