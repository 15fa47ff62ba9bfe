/*
 * Runs the free-coin screen, which has a rotating share offer and a rewarded-ad cooldown. Show
 * fills in the share reward and the offer text for the stored free index, then starts
 * UpdateAdsTime. UpdateAdsTime polls the remaining cooldown every second until it reaches zero,
 * then reveals the ad button. ShareFB opens the link for the current index, advances the index and
 * starts DoShareFB, which adds the coins and animates the counter over two seconds. FinishAds
 * resets the cooldown, grants the ad coins and restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class CUIFreeManager : MonoBehaviour {
	
	public UILabel m_uiLabelFree01;
	public GameObject m_goWaitAds;
	public GameObject m_goBtnAds;
	public UILabel m_uiLabelMin;
	public UILabel m_uiLabelSec;
	public UILabel m_uiLabelFBCoin;
	public GameObject m_goGameSetting;
	public GameObject m_goGameEngine;

	public UILabel m_uiCoin;
	
	// Use this for initialization
	void Start () {
		m_uiLabelFree01.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelMin.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelFBCoin.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	public void Show()
	{
		m_uiLabelFBCoin.text = m_goGameSetting.GetComponent<CGameSetting>().GetFBCoin().ToString();
		
		string strLangIdx = "FreeShop01_" + CSystemConfig.GetFreeIndex().ToString("00");
		m_uiLabelFree01.text = CLanguageManager.GetLanguage(strLangIdx);
		
		StartCoroutine("UpdateAdsTime");
	}
	
	public void ShareFB()
	{
		switch(CSystemConfig.GetFreeIndex())
		{
		case 0:
			Application.OpenURL("https://www.facebook.com/example.studio/");
			break;
		case 1:
			if(Config.IsIndia()){
				
				Application.OpenURL("https://www.facebook.com/example.partner");
			}
			else{
				Application.OpenURL("https://www.facebook.com/example.studio.global/");
			}
			break;
		case 2:
			Application.OpenURL("https://twitter.com/example_studio");
			break;
			
		case 3:
			// Index 3 has no link, so the index is not advanced and nothing is paid.
			return;
		}
		
		// The index advances before the payout so the label shows the next offer right away.
		int nFreeIndex = CSystemConfig.GetFreeIndex() + 1;
		CSystemConfig.SetFreeIndex(nFreeIndex);
		
		string strLangIdx = "FreeShop01_" + nFreeIndex.ToString("00");
		m_uiLabelFree01.text = CLanguageManager.GetLanguage(strLangIdx);
		
		// start
		StartCoroutine("DoShareFB");
	}
	
	public void FinishAds()
	{
		CSystemConfig.SetRemainAdsTime();
		int nCoin = m_goGameSetting.GetComponent<CGameSetting>().GetAdsCoin();
		m_goGameEngine.GetComponent<CCommonUIManager>().AddCoin(nCoin);
		
		StartCoroutine("UpdateAdsTime");
	}
	
	IEnumerator DoShareFB()
	{
		// Coins are granted one second after the link opens.
		yield return new WaitForSeconds(1f);
		// 1초후 코인
		
		int nCoin = m_goGameSetting.GetComponent<CGameSetting>().GetFBCoin();
		int nOldCoin = CSystemConfig.GetCoin();
		int nNowCoin = CSystemConfig.AddCoin(nCoin);
		
		GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<CSoundsManager> ().PlayManyCoins ();
		
		float fTotalDeltaTime = 0.0f;
		int nDisplayCoin = nOldCoin;
		while(true)
		{
			fTotalDeltaTime += Time.deltaTime;
			if(fTotalDeltaTime > 2f)
				break;
			// The counter rises linearly: with 500 coins, at 1 s it shows old + 250. After 2 s,
			// the total returned by AddCoin is written.
			nDisplayCoin = nOldCoin + (int)(nCoin * (fTotalDeltaTime / 2f));
			m_uiCoin.text = nDisplayCoin.ToString();
			yield return new WaitForEndOfFrame();
		}
		
		m_uiCoin.text = nNowCoin.ToString();
	}
	
	IEnumerator UpdateAdsTime()
	{
		int nRemainTime = 0;
		
		while(true)
		{
			nRemainTime = CSystemConfig.GetRemainAdsTime();
			if(nRemainTime <= 0)
			{
				// The wait panel is moved off-screen instead of being deactivated.
				m_goWaitAds.transform.localPosition = new Vector3(9999f, 9999f, 0f);
				if(m_goBtnAds.activeSelf == false)
				{
					m_goBtnAds.SetActive(true);
				}
				break;
			}
			else
			{
				if(m_goBtnAds.activeSelf == true)
				{
					m_goBtnAds.SetActive(false);
				}
				
				
				m_goWaitAds.transform.localPosition = new Vector3(0f, 0f, 0f);
				// Example: 125 seconds remaining shows 2 and 05.
				int nMin = nRemainTime / 60;
				int nSec = nRemainTime % 60;
				
				m_uiLabelMin.text = nMin.ToString();
				m_uiLabelSec.text = nSec.ToString("00");
				
				yield return new WaitForSeconds(1.0f);
			}
		}
	}
}
