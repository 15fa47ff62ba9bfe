/*
 * Drives the pre-game ready screen. Show resets the stage and the gameplay character, prepares the
 * start-item panel and starts a looping caution-stripe animation. Start-item choices live in
 * m_bItemOn and are mirrored into CUserInfo. UpdateStartGameItem rebuilds their total price into
 * m_nItemCoin, and OnClickStartGameItem uses that total to refuse picks the coin balance cannot
 * cover. Separately, InitTodayCharacter picks a daily character once per UTC day-of-year, and
 * ShowTodayCharacter draws it with the day's bonus read back from CUserInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CUIReadyManager : MonoBehaviour
{
    public GameObject m_goGamePlay;
    public GameObject m_goStartItem;
    public GameObject m_goTodayCharacter;
    /// <summary>
    /// Three stripe objects; MoveCautionLine gives each index its own behaviour (0 blinks, 1 and 2
    /// slide in opposite directions).
    /// </summary>
    public GameObject[] m_goCaution = new GameObject[3];
    public UISprite m_spriteTodayCharacterBG;
    public UISprite m_spriteTodayCharacter;
    public UILabel m_uiLabelTodayCharacterName;
    public UILabel m_uiLabelBonus;
    public UILabel m_uiLabelTodayTitle;
    public UILabel m_uiTxtStartItem;
    public UILabel m_uiLabelItemCoin;
    public UILabel m_uiLabelItemContent;
    public UISprite[] m_uiSpriteItemOn = new UISprite[3];
    public UILabel[] m_uiLabelItem = new UILabel[3];

    /// <summary>
    /// Selection flag per start item. Its length sets how many slots every loop in the start-item
    /// region visits, so m_uiSpriteItemOn and m_uiLabelItem need at least as many entries.
    /// </summary>
    private bool[] m_bItemOn = new bool[3];
    /// <summary>
    /// Summed price of the currently selected items. Only UpdateStartGameItem rebuilds it, and
    /// InitStartItem resets it.
    /// </summary>
    private int m_nItemCoin = 0;

    void Start()
    {
        m_uiLabelTodayCharacterName.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelBonus.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTodayTitle.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

        m_uiLabelTodayTitle.text = CLanguageManager.GetLanguage("TodayTitle");
    }

    void Update()
    {
    }

    public void Show()
    {
        // Position
        this.transform.localPosition = new Vector3(0f, 0f, 0f);

        // Stage
        GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CStageManager>().InitStage();
        //Character
        m_goGamePlay.GetComponent<CGamePlayManager>().Init();

        // Runs after the stage and character init. In network mode it only hides the panel.
        InitStartItem();

        StartCoroutine("AnimateCautionLine");
    }

    /// <summary>
    /// A new character is drawn only when the stored day-of-year differs from today's UTC value;
    /// otherwise the stored pick stays. CUserInfo.SetDayPoint runs on every call, before that
    /// check.
    /// </summary>
    public void InitTodayCharacter()
    {
        // GMT
        int nToday = DateTime.UtcNow.DayOfYear;
        int nTodayCharacter = 0;
        CUserInfo.SetDayPoint();

        if (nToday == CSystemConfig.GetDayOfYear())
        {
            nTodayCharacter = CUserInfo.GetDayCharacter();
        }
        else
        {
            // Refresh DayOfYear
            CSystemConfig.SetDayOfYear(nToday);
            // Refresh DayCharacter
            nTodayCharacter = UnityEngine.Random.Range(0, Config.GetMaxCharacterCnt());
            CUserInfo.SetDayCharacter(nTodayCharacter);
        }
    }

    /// <summary>
    /// Reads only what CUserInfo holds, so InitTodayCharacter has to run first for the current day.
    /// Character 3 uses the sprites "icon_player_0003" and "icon_player_bg_0003" and the name key
    /// "charactername_0003".
    /// </summary>
    public void ShowTodayCharacter()
    {
        if (m_goTodayCharacter.activeSelf == false)
            m_goTodayCharacter.SetActive(true);

        int nTodayCharacter = CUserInfo.GetDayCharacter();
        int nTodayBonusCoin = CUserInfo.GetDayPoint();

        // Image
        string strImageName = "icon_player_" + nTodayCharacter.ToString("0000");
        m_spriteTodayCharacter.spriteName = strImageName;

        strImageName = "icon_player_bg_" + nTodayCharacter.ToString("0000");
        m_spriteTodayCharacterBG.spriteName = strImageName;

        // Bonus
        string strBonus = string.Format(CLanguageManager.GetLanguage("TodayBonus"), nTodayBonusCoin);
        m_uiLabelBonus.text = strBonus;

        string strCharacterName = "charactername_" + nTodayCharacter.ToString("0000");
        m_uiLabelTodayCharacterName.text = CLanguageManager.GetLanguage(strCharacterName);
    }

    public void HideTodayCharacter()
    {
        if (m_goTodayCharacter.activeSelf == true)
            m_goTodayCharacter.SetActive(false);
    }

    /// <summary>
    /// nCount runs 0 to 10 and wraps when it reaches 11, so fPozX steps by 4 from -22 up to 18. At
    /// 0.05 s per step, one sweep of 11 positions takes about 0.55 s. The loop never exits on its
    /// own.
    /// </summary>
    IEnumerator AnimateCautionLine()
    {
        float fPozX = 0f;
        int nCount = 0;
        while (true)
        {
            if (nCount > 10)
                nCount = 0;

            fPozX = (((nCount * 4.0f)) - 22);

            for (int i = 0; i < m_goCaution.Length; i++)
            {
                MoveCautionLine(i, fPozX);
            }
            yield return new WaitForSeconds(0.05f);
            nCount++;
        }
    }

    /// <summary>
    /// Stripe 0 never moves. It is hidden while fPozX is above 5 (steps 7 to 10, positions 6 to 18)
    /// and visible for the other 7 steps. Stripe 2 mirrors stripe 1 across x = 0. The position is
    /// written back for every index, unchanged for stripe 0.
    /// </summary>
    void MoveCautionLine(int nIndex, float fPozX)
    {
        Vector3 vecPos = m_goCaution[nIndex].transform.localPosition;
        switch (nIndex)
        {
            case 0:
                if (fPozX > 5)
                    m_goCaution[nIndex].GetComponent<UISprite>().alpha = 0f;
                else
                    m_goCaution[nIndex].GetComponent<UISprite>().alpha = 1f;
                break;
            case 1:
                vecPos.x = fPozX;
                break;
            case 2:
                vecPos.x = fPozX * -1f;
                break;
        }
        m_goCaution[nIndex].transform.localPosition = vecPos;
    }

    #region ---Start Game Item---

    /// <summary>
    /// With a network connection the panel is hidden and returns early, so earlier selections in
    /// m_bItemOn and CUserInfo are left as they were. Otherwise every selection is cleared in both
    /// places before the labels are redrawn.
    /// </summary>
    void InitStartItem()
    {
        // Connect Server
        if (GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().IsConnect() == true)
        {
            // Hide
            if (m_goStartItem.activeSelf == true)
                m_goStartItem.SetActive(false);
            return;
        }
        else  // Single
        {
            // Show
            if (m_goStartItem.activeSelf == false)
                m_goStartItem.SetActive(true);
        }

        // Desc
        m_uiTxtStartItem.text = CLanguageManager.GetLanguage("SystemMsg0026");
        m_uiLabelItemContent.text = string.Empty;

        // Coin
        m_nItemCoin = 0;

        // Init
        for (int i = 0; i < m_bItemOn.Length; i++)
        {
            m_bItemOn[i] = false;
            CUserInfo.SetStartItem(i, false);
        }

        UpdateStartGameItem();
    }

    public void OnClickStartGameItem(int nIndex)
    {
        // Desc
        string strLang = "SystemMsg" + (nIndex + 27).ToString("0000");
        m_uiLabelItemContent.text = CLanguageManager.GetLanguage(strLang);
        m_uiTxtStartItem.text = CLanguageManager.GetLanguage("SystemMsg0026");

        // Item
        int nPrice = Config.GetStartItemCoin(nIndex);
        // Deselecting always succeeds. Selecting needs the balance to cover this price plus the
        // items already chosen: with 100 coins, 60 already selected and a 50-coin item, 110
        // exceeds 100 and the click is ignored. No coins are spent here; only the choice is
        // recorded.
        if (m_bItemOn[nIndex] == true)
        {
            m_bItemOn[nIndex] = false;
            CUserInfo.SetStartItem(nIndex, false);
        }
        else
        {
            if (CSystemConfig.GetCoin() < nPrice)
                return;

            if (CSystemConfig.GetCoin() < (nPrice + m_nItemCoin))
                return;

            m_bItemOn[nIndex] = true;
            CUserInfo.SetStartItem(nIndex, true);
        }

        UpdateStartGameItem();
    }

    /// <summary>
    /// Rebuilds the total from scratch on each call and refreshes every price label and selection
    /// marker. The result is always true.
    /// </summary>
    public bool UpdateStartGameItem()
    {
        // Update Coin
        int nItemCoin = 0;
        for (int i = 0; i < m_bItemOn.Length; i++)
        {
            m_uiLabelItem[i].text = Config.GetStartItemCoin(i).ToString();
            if (m_bItemOn[i] == true)
            {
                nItemCoin += Config.GetStartItemCoin(i);
                m_uiSpriteItemOn[i].alpha = 1f;
            }
            else
            {
                m_uiSpriteItemOn[i].alpha = 0f;
            }
        }

        m_nItemCoin = nItemCoin;
        m_uiLabelItemCoin.text = m_nItemCoin.ToString();
        return true;
    }

    /// <summary>
    /// This is the number of item slots, not the number of selected items.
    /// </summary>
    public int GetStartItemCnt()
    {
        return m_bItemOn.Length;
    }

    public bool IsStartItem(int nIndex)
    {
        return m_bItemOn[nIndex];
    }

    #endregion
}
