/*
 * Shop popup for six coin packs supplied by CInAppManager. Show sets fonts, caches the manager and
 * fills the pack labels only when the in-app system reports ready. Buy clicks are forwarded to
 * that manager. AddCoin credits coins immediately and animates the shown balance over two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUIShopManager : MonoBehaviour
{
    public GameObject m_goWebPrize;
    public UILabel[] m_uiLabelCoin = new UILabel[6];
    public UILabel[] m_uiLabelCash = new UILabel[6];
    public UILabel[] m_uiLabelDetail01 = new UILabel[6];
    public UILabel[] m_uiLabelDetail02 = new UILabel[6];
    public GameObject[] m_goBtnBuy = new GameObject[6];

    public UILabel m_uiCoin;
    public UILabel m_uiLabelWebPrize;

    private CInAppManager cInAppManager;
    /// <summary>
    /// Readiness is captured at Show time; Refresh does not check it itself.
    /// </summary>
    private bool bIsReady = false;

    public void Show()
    {
        if (m_goWebPrize.activeSelf == true)
            m_goWebPrize.SetActive(false);

        for (int i = 0; i < m_uiLabelCoin.Length; i++)
        {
            m_uiLabelCoin[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
            m_uiLabelCash[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
            m_uiLabelDetail01[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
            m_uiLabelDetail02[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        }

        if (cInAppManager == null)
            cInAppManager = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CInAppManager>();
        // When in-app is not ready, the pack labels keep whatever text they already had.
        bIsReady = cInAppManager.IsReadyInApp();

        if (bIsReady == true)
            Refresh();
    }

    public void Refresh()
    {
        {
            // The count of six matches the declared array sizes. Pack 3 reads its description from
            // key "ShopDetail03".
            for (int i = 0; i < 6; i++)
            {
                m_uiLabelCoin[i].text = cInAppManager.GetCoin(i).ToString();
                m_uiLabelCash[i].text = cInAppManager.GetLocalizedPrice(i);
                string strLang = "ShopDetail" + i.ToString("00");
                m_uiLabelDetail01[i].text = CLanguageManager.GetLanguage(strLang);
                m_uiLabelDetail02[i].text = string.Empty;
            }
        }
    }

    public void OnClickBuyCoin(int nIndex)
    {
        // cInAppManager is assigned only in Show, so Show must have run before a buy click
        // arrives.
        cInAppManager.BuyCoin(nIndex);
    }

    public void AddCoin(int nCoin)
    {
        StartCoroutine(AddCoinEffect(nCoin));
    }

    /// <summary>
    /// The stored balance changes at once through CSystemConfig.AddCoin. Only the label counts up
    /// linearly: from 500 adding 300, it shows 500 + 300 × 0.5 = 650 after 1 s. After 2 s the label
    /// is set to the returned total.
    /// </summary>
    IEnumerator AddCoinEffect(int nCoin)
    {
        int nOldCoin = CSystemConfig.GetCoin();
        int nNowCoin = CSystemConfig.AddCoin(nCoin);

        // Sounds
        GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayManyCoins();

        float fTotalDeltaTime = 0f;
        int nDisplayCoin = nOldCoin;
        while (true)
        {
            fTotalDeltaTime += Time.deltaTime;
            if (fTotalDeltaTime > 2f)
                break;

            nDisplayCoin = (nOldCoin) + (int)(nCoin * (fTotalDeltaTime / 2f));
            m_uiCoin.text = nDisplayCoin.ToString();
            yield return new WaitForEndOfFrame();
        }

        m_uiCoin.text = nNowCoin.ToString();
    }
}
