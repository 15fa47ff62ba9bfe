/*
 * Character screen that pages through characters and shows, for the one at m_nPage, its stats,
 * lock state, upgrade levels and one option line. Unlocks and upgrades call
 * CCommonUIManager.UseCoin and change CCharactersInfo or CUserInfo only when it returns true, then
 * redraw with Show(true), which keeps the page. A dialog lists five milestones based on how many
 * characters are unlocked, and CUserInfo's CB index marks how far they have been claimed.
 * Selecting an unlocked character saves it as in use and closes the popup; selecting a locked one
 * requests a video ad instead.
 */
using UnityEngine;
using TRLib;

public class CUIUpgradeManager : MonoBehaviour
{
    public UILabel m_uiLabelName;
    public UILabel m_uiLabelCharacter;
    public UILabel m_uiLabelSpeed;
    public UILabel m_uiLabelDamping;
    public UILabel m_uiLabelTxtSpeed;
    public UILabel m_uiLabelTxtDamping;
    public UILabel m_uiLabelTxtStatSpeed;
    public UILabel m_uiLabelTxtStatDamping;
    public UILabel m_uiLabelUnlockPrice;
    public UILabel m_uiLabelSpeedLvPrice;
    public UILabel m_uiLabelDampingLvPrice;
    public UISprite m_uiSpriteImage;
    public UILabel m_uiLabelOption;
	public UISprite m_uiSpriteBGImage;
    /// <summary>
    /// Show paints the first GetMomDistanceLv() markers, so that level must not exceed the ten
    /// entries here.
    /// </summary>
    public UISprite[] m_uiSpriteMomDistanceLv = new UISprite[10];
    /// <summary>
    /// Speed and damping rows have five markers each: filled up to the level, grey beyond it.
    /// </summary>
    public UISprite[] m_uiSpriteSpeedLv = new UISprite[5];
    public UISprite[] m_uiSpriteDampingLv = new UISprite[5];

    public UILabel m_uiLabelTxtName;
    public UILabel m_uiLabelTxtCharacterInfo;
    public UILabel m_uiLabelTxtMomDistance;

    public UILabel m_uiLabelBtnFreeShop;
    public UILabel m_uiLabelMomDistnaceLvPrice;
    
    public GameObject m_goUnlock;
    public GameObject m_goOption;

    public UILabel m_uiLabelSelect;
    public UILabel m_uiLabelGacha;

    // Character Bonus
    public GameObject m_goBoardExDialog;
    public UILabel m_uiLabelDialogTitle;
    public UISprite m_uiSpriteBoardBG;

    /// <summary>
    /// One entry per milestone row; the five-element arrays below are all indexed by the same row
    /// number.
    /// </summary>
    public GameObject[] m_goBtnGetCB = new GameObject[5];
    public UILabel[] m_uiLabelCBName = new UILabel[5];
    public UILabel[] m_uiLabelCBContent = new UILabel[5];
    public UILabel[] m_uiLabelCBCoin = new UILabel[5];
    public UISprite[] m_uiSpriteCBLine = new UISprite[5];
    public UISprite[] m_uiSpriteCBMark = new UISprite[5];

    /// <summary>
    /// Index of the shown character. Paging keeps it within 0 to GetMaxCharacterCnt() - 1.
    /// </summary>
    private int m_nPage = 0;


    void Start()
    {
        m_uiLabelName.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelCharacter.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelSpeed.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelDamping.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtSpeed.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtDamping.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtStatSpeed.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtStatDamping.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelUnlockPrice.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelSpeedLvPrice.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelDampingLvPrice.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelOption.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

        m_uiLabelTxtName.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtCharacterInfo.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTxtMomDistance.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelBtnFreeShop.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelMomDistnaceLvPrice.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelSelect.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelGacha.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

        // The screen opens on the character currently in use.
        m_nPage = CUserInfo.GetUsingCharacter();

        if (m_goUnlock.activeSelf == true)
            m_goUnlock.SetActive(false);

        // label
        m_uiLabelSelect.text = "SELECT";
        m_uiLabelGacha.text = CLanguageManager.GetLanguage("Btn_Gacha");
        m_uiLabelTxtSpeed.text = CLanguageManager.GetLanguage("Speed");
        m_uiLabelTxtDamping.text = CLanguageManager.GetLanguage("Damping");
        m_uiLabelTxtStatSpeed.text = CLanguageManager.GetLanguage("Speed") + " :";
        m_uiLabelTxtStatDamping.text = CLanguageManager.GetLanguage("Damping") + " :";
        m_uiLabelBtnFreeShop.text = CLanguageManager.GetLanguage("FreeBtnLabel");

        m_uiLabelTxtName.text = CLanguageManager.GetLanguage("CharacterInfo000");
        m_uiLabelTxtCharacterInfo.text = CLanguageManager.GetLanguage("CharacterInfo001");
        m_uiLabelTxtMomDistance.text = CLanguageManager.GetLanguage("CharacterInfo002");
    }

    void Update()
    {
    }

    /// <summary>
    /// bUpdate is true after paging or a purchase, which keeps the current page. false jumps back
    /// to the character in use.
    /// </summary>
    public void Show(bool bUpdate = false)
    {
        if (!bUpdate)
            m_nPage = CUserInfo.GetUsingCharacter();

        if (CCharactersInfo.GetCharacterStateInfoLock(m_nPage) == true)
        {
            if (m_goUnlock.activeSelf == false)
            {
                m_goUnlock.SetActive(true);
            }
            m_uiLabelUnlockPrice.text = CCharactersInfo.GetCharacterUnlockPrice(m_nPage).ToString();

            m_uiLabelSelect.text = CLanguageManager.GetLanguage("upgrade_experience00");
        }
        else
        {
            if (m_goUnlock.activeSelf == true)
                m_goUnlock.SetActive(false);

            m_uiLabelSelect.text = "SELECT";
        }

        // Character Info
        m_uiLabelName.text = CCharactersInfo.GetCharacterName(m_nPage);
        m_uiLabelCharacter.text = CCharactersInfo.GetCharacterContent(m_nPage);

        // A positive level-up bonus is appended in brackets, so a speed of 5 with a bonus of 2
        // reads "5 (+2)". Zero or less shows the plain value.
        int nPlusStats = CCharactersInfo.GetLevelUpStats(m_nPage, (int)CCharactersInfo.STATS.SPEED);
        if (nPlusStats > 0)
            m_uiLabelSpeed.text = CCharactersInfo.GetCharacterSpeed(m_nPage).ToString() + " (+" + nPlusStats.ToString() + ")";
        else
            m_uiLabelSpeed.text = CCharactersInfo.GetCharacterSpeed(m_nPage).ToString();

        nPlusStats = CCharactersInfo.GetLevelUpStats(m_nPage, (int)CCharactersInfo.STATS.DAMPING);
        if (nPlusStats > 0)
            m_uiLabelDamping.text = CCharactersInfo.GetCharacterDamping(m_nPage).ToString() + " (+" + nPlusStats.ToString() + ")";
        else
            m_uiLabelDamping.text = CCharactersInfo.GetCharacterDamping(m_nPage).ToString();

        // Image
        string strImageName = "icon_player_" + m_nPage.ToString("0000");
        m_uiSpriteImage.spriteName = strImageName;
        strImageName = "icon_player_bg_" + m_nPage.ToString("0000");
        m_uiSpriteBGImage.spriteName = strImageName;

        // Upgrade : Mom distance
        int nMomLv = CUserInfo.GetMomDistanceLv();
        // At or above the maximum level the price reads "MAX". Otherwise it is the price keyed by
        // the current level, which is the cost of reaching the next one.
        if (nMomLv >= Config.GetMaxMomDistanceLv())
        {
            m_uiLabelMomDistnaceLvPrice.text = "MAX";
        }
        else
        {
            m_uiLabelMomDistnaceLvPrice.text = Config.GetMomDistanceLvPrice(nMomLv).ToString();
        }

        // The mom distance level is read from CUserInfo rather than per page. This loop only
        // paints the reached markers blue; it never repaints the rest grey.
        for (int i = 0; i < nMomLv; i++)
        {
            m_uiSpriteMomDistanceLv[i].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
        }


        // The rebirth count is passed into the speed and damping price lookups, so the same level
        // can cost differently for different characters.
        int nCharacterRebirth = CCharactersInfo.GetCharacterStateInfoRebirthCnt(m_nPage);

        // Upgrade : Speed
        int nLv = CCharactersInfo.GetCharacterStateInfoSpeedLv(m_nPage);
        if (nLv >= Config.GetMaxSpeedLv())
        {
            m_uiLabelSpeedLvPrice.text = "MAX";
        }
        else
        {
            m_uiLabelSpeedLvPrice.text = Config.GetLvPrice(nLv,nCharacterRebirth).ToString();
        }

        // At speed level 3, markers 0 to 2 turn blue and markers 3 and 4 turn grey.
        for (int i = 0; i < m_uiSpriteSpeedLv.Length; i++)
        {
            if (nLv > i)
            {
                m_uiSpriteSpeedLv[i].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
            }
            else
            {
                m_uiSpriteSpeedLv[i].color = TRLib.Convert.ConvertRGB2Color(98, 98, 98);
            }
        }

        // Upgrade : Damping
        nLv = CCharactersInfo.GetCharacterStateInfoDampingLv(m_nPage);
        if (nLv >= Config.GetMaxDampingLv())
        {
            m_uiLabelDampingLvPrice.text = "MAX";
        }
        else
        {
            m_uiLabelDampingLvPrice.text = Config.GetLvPrice(nLv,nCharacterRebirth).ToString();
        }
        
        for (int i = 0; i < m_uiSpriteDampingLv.Length; i++)
        {
            if (nLv > i)
            {
                m_uiSpriteDampingLv[i].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
            }
            else
            {
                m_uiSpriteDampingLv[i].color = TRLib.Convert.ConvertRGB2Color(98, 98, 98);
            }
        }

        // Options 0 and 1 are skipped. The first option from index 2 up with a positive value is
        // shown, and the loop stops there. Each non-positive option before it hides the panel, so
        // with no positive option it ends hidden. If GetMaxOptionCnt() is 2 or less, the panel
        // keeps its previous state.
        for (int i = 0; i < Config.GetMaxOptionCnt(); i++)
        {
            if (i <= 1)
                continue;

            int nOption = CCharactersInfo.GetCharacterStateInfoOption(m_nPage, i);
            if (nOption > 0)
            {
                if (m_goOption.activeSelf == false)
                {
                    m_goOption.SetActive(true);
                }

                string strLang = "option_" + i.ToString("000");
                // Option 2 shows its label alone. Others append the value, e.g. option 3 with
                // value 4 shows the "option_003" text followed by 4.
                if (i == 2) // Slow Motion
                    m_uiLabelOption.text = CLanguageManager.GetLanguage(strLang);
                else
                    m_uiLabelOption.text = CLanguageManager.GetLanguage(strLang) + nOption.ToString();
                break;
            }
            else
            {
                if (m_goOption.activeSelf == true)
                    m_goOption.SetActive(false);
            }
        }
    }

    public void UpdateScreen()
    {
    }

    #region ---Character Bonus---

    /// <summary>
    /// Activates the dialog, rebuilds the milestone rows and then moves it to the origin. nIndex is
    /// not used.
    /// </summary>
    public void ShowDialog(int nIndex)
    {
        if (!m_goBoardExDialog.activeSelf)
            m_goBoardExDialog.SetActive(true);

        m_uiSpriteBoardBG.alpha = 0.9f;
        m_uiLabelDialogTitle.text = CLanguageManager.GetLanguage("SystemMsg0030");

        UpdateDialogCharacterBonus();

        // Position
        m_goBoardExDialog.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Moves the dialog to y = 1400 before deactivating it. ShowDialog restores the origin.
    /// </summary>
    public void HideDialog()
    {
        // Position
        m_goBoardExDialog.transform.localPosition = new Vector3(0f, 1400f, 0f);

        if (m_goBoardExDialog.activeSelf)
            m_goBoardExDialog.SetActive(false);
    }

    /// <summary>
    /// Counts unlocked characters across all slots. Row i needs 3i + 3 of them (3, 6, 9, 12, 15). A
    /// reached row below the CB index is claimed (check on, no button); a reached row equal to it
    /// is claimable (check on, button with coins); a reached row above it gets check off. An
    /// unreached row gets the cancel mark and a white line. With 7 unlocked and CB index 1: row 0
    /// is claimed, row 1 claimable, row 2 unreached.
    /// </summary>
    void UpdateDialogCharacterBonus()
    {
        int nCharacterMaxCnt = Config.GetMaxCharacterCnt();
        int nNowCharacterCnt = 0;
        for (int i = 0; i < nCharacterMaxCnt; i++)
        {
            if (CCharactersInfo.GetCharacterStateInfoLock(i) == false)
                nNowCharacterCnt++;
        }

        string strVar = string.Empty;
        for (int i = 0; i < m_uiLabelCBName.Length; i++)
        {
            int nCount = (i * 3) + 3;

            strVar = string.Format(CLanguageManager.GetLanguage("SystemMsg0031"), nCount);
            m_uiLabelCBName[i].text = strVar;

            // Row i takes its text from message number 32 + i, i.e. "SystemMsg0032" to
            // "SystemMsg0036". The mark sprite set from this key is overwritten at the end of the
            // iteration.
            int nLang = 32 + i;
            strVar = "SystemMsg" + nLang.ToString("0000");
            m_uiLabelCBContent[i].text = "- " + CLanguageManager.GetLanguage(strVar);

            m_uiSpriteCBMark[i].spriteName = strVar;

            if (nNowCharacterCnt >= nCount) // Achieve
            {
                m_uiSpriteCBLine[i].color = TRLib.Convert.ConvertRGB2Color(154, 214, 219);
                if (CUserInfo.GetCBIndex() > i)
                {
                    HideButtonGetCB(i);
                    strVar = "sprite_checkmark_on";
                }
                else if (CUserInfo.GetCBIndex() == i)
                {
                    ShowButtonGetCB(i);
                    strVar = "sprite_checkmark_on";
                }
                else
                {
                    HideButtonGetCB(i);
                    strVar = "sprite_checkmark_off";
                }
            }
            else // Not Achieve
            {
                m_uiSpriteCBLine[i].color = TRLib.Convert.ConvertRGB2Color(255, 255, 255);
                HideButtonGetCB(i);
                strVar = "sprite_cancel";
            }

            m_uiSpriteCBMark[i].spriteName = strVar;
        }
    }

    /// <summary>
    /// Rows 0 to 4 give 80, 160, 240, 320 and 400 coins.
    /// </summary>
    public int GetCharacterBonusCoins(int nIndex)
    {
        int nCoin = (nIndex * 80) + 80;

        return nCoin;    
    }

    public void ShowButtonGetCB(int nIndex)
    {
        if (m_goBtnGetCB[nIndex].activeSelf == false)
            m_goBtnGetCB[nIndex].SetActive(true);

        int nCoin = GetCharacterBonusCoins(nIndex);
        m_uiLabelCBCoin[nIndex].text = nCoin.ToString();
    }

    public void HideButtonGetCB(int nIndex)
    {
        if (m_goBtnGetCB[nIndex].activeSelf == true)
            m_goBtnGetCB[nIndex].SetActive(false);
    }

    #endregion

    /// <summary>
    /// With 10 characters, stepping back from 0 wraps to 9.
    /// </summary>
    public void OnClickBackPage()
    {
        m_nPage--;
        if (m_nPage < 0)
            m_nPage = Config.GetMaxCharacterCnt() - 1;
        Show(true);
    }

    /// <summary>
    /// With 10 characters, stepping forward from 9 wraps to 0.
    /// </summary>
    public void OnClickNextPage()
    {
        m_nPage++;
        if (m_nPage >= Config.GetMaxCharacterCnt())
            m_nPage = 0;
        Show(true);
    }

    /// <summary>
    /// If UseCoin returns false the character stays locked and the screen is not redrawn.
    /// </summary>
    public void OnClickUnlock()
    {
        int nPrice = CCharactersInfo.GetCharacterUnlockPrice(m_nPage);
        if (UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(nPrice) == false)
            return;

        CCharactersInfo.SetCharacterStateInfoLock(m_nPage, false);

        Show(true);
    }

    /// <summary>
    /// Each case returns early, without upgrading or redrawing, when the level is already at its
    /// maximum or UseCoin fails. Any nType outside 0 to 2 matches no case and only redraws.
    /// </summary>
    public void OnClickUpgrade(int nType)
    {
        // nType
        // 0:Mom distance
        // 1:Speed
        // 2:Damping
        int nPrice = 0;
        int nNowLv = 0;
        int nCharacterRebirth = CCharactersInfo.GetCharacterStateInfoRebirthCnt(m_nPage);
        switch (nType)
        {
            case 0:
                // Mom distance is stored per user, unlike speed and damping, which are stored per
                // shown character.
                nNowLv = CUserInfo.GetMomDistanceLv();
                if (nNowLv >= Config.GetMaxMomDistanceLv())
                    return;

                nPrice = Config.GetMomDistanceLvPrice(nNowLv);

                if (UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(nPrice) == false)
                    return;
                CUserInfo.UpgradeMomDistanceLv();
                break;
            case 1:
                nNowLv = CCharactersInfo.GetCharacterStateInfoSpeedLv(m_nPage);
                if (nNowLv >= Config.GetMaxSpeedLv())
                    return;

                nPrice = Config.GetLvPrice(nNowLv,nCharacterRebirth);
                if (UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(nPrice) == false)
                    return;
                CCharactersInfo.UpgradeCharacterStateInfoSpeedLv(m_nPage);
                break;
            case 2:
                nNowLv = CCharactersInfo.GetCharacterStateInfoDampingLv(m_nPage);
                if (nNowLv >= Config.GetMaxDampingLv())
                    return;

                nPrice = Config.GetLvPrice(nNowLv,nCharacterRebirth);
                if (UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(nPrice) == false)
                    return;
                CCharactersInfo.UpgradeCharacterStateInfoDampingLv(m_nPage);
                break;
        }

        Show(true);
    }

    /// <summary>
    /// A locked character is not saved; the click only requests a video ad with argument 1.
    /// </summary>
    public void OnClickSelect()
    {
        if (CCharactersInfo.GetCharacterStateInfoLock(m_nPage) == true)
        {
            UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().WatchVideoAds(1);
            return;
        }

        CUserInfo.SetUsingCharacter(m_nPage);
        UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
    }

    #region ---Character Bonus---

    public void OnClickBoardExDialog(int nIndex = 0)
    {
        ShowDialog(nIndex);
    }

    public void OnClickHideBoardExDialog()
    {
        HideDialog();
    }

    /// <summary>
    /// nIndex is the milestone row. The amount is passed to UseCoin, and only on success does the
    /// CB index become nIndex + 1, which makes the next row the claimable one before the rows are
    /// redrawn.
    /// </summary>
    public void OnClickGetCBBonus(int nIndex = 0)
    {
        int nCoin = GetCharacterBonusCoins(nIndex);
        if (UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(nCoin) == false)
            return;

        int nCBIndex = nIndex + 1;
        CUserInfo.SetCBIndex(nCBIndex);

        UpdateDialogCharacterBonus();
    }

    #endregion

    /// <summary>
    /// Stores the shown page with CUserInfo.SetExperience, then closes the popup and changes to the
    /// READY scene state with argument 0.
    /// </summary>
    public void ReceiveExperience()
    {
        // Initiating character
        CUserInfo.SetExperience(m_nPage);

        UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
        UnityEngine.GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.READY, 0);
    }
}
