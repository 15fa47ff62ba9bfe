using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Banner and interstitial from the ad network, and the rewarded video that pays the game-over
/// bonus, the free coins or the experience run.
/// </summary>
public class CAdsManager : MonoBehaviour
{
	private BannerView			m_bannerView = null;
	private InterstitialAd		m_interstitialAd = null;

	// 0 : 코인, 1 : 캐릭터 체험
	private int					m_nVideoType = 0;

	public void InitAds()
	{
		CGameSetting cGameSetting = GetComponent<CGameSetting>();

		Advertisement.Initialize(cGameSetting.GetUnityAdsID());

		// Without ads no banner or interstitial is made, and the Show calls do nothing.
		if (Config.GetIsAds() == false)
			return;

		m_bannerView = new BannerView(cGameSetting.GetAdmobBannerID(), AdSize.Banner, AdPosition.Bottom);
		m_bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		m_bannerView.LoadAd(new AdRequest.Builder().Build());

		m_interstitialAd = new InterstitialAd(cGameSetting.GetAdmobInterID());
		m_interstitialAd.OnAdFailedToLoad += HandleAdFailedToLoad;
		m_interstitialAd.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowBannerView()
	{
		if (m_bannerView != null)
			m_bannerView.Show();
	}

	public void HideBannerView()
	{
		if (m_bannerView != null)
			m_bannerView.Hide();
	}

	public void ShowInterAd()
	{
		if (m_interstitialAd == null)
			return;

		if (m_interstitialAd.IsLoaded())
			m_interstitialAd.Show();

		// 다음 광고 로드
		m_interstitialAd.LoadAd(new AdRequest.Builder().Build());
	}

	public void WatchVideoAds(int nType)
	{
		if (Advertisement.IsReady() == false)
		{
			Debug.Log("Video Ads Not Ready");
			return;
		}

		m_nVideoType = nType;

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(options);
	}

	void HandleShowResult(ShowResult result)
	{
		if (result != ShowResult.Finished)
		{
			Debug.Log("Video Ads : " + result);
			return;
		}

		if (m_nVideoType == 1)
		{
			// 캐릭터 체험
			GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().ReceiveExperience();
		}
		else if (CSystemConfig.stateGame == CSystemConfig.STATE.GAMEOVER)
		{
			// 결과화면 광고 보너스 : 5번째마다 큰 보너스
			int nAdsCnt = CUserInfo.AddResultAdsCnt();
			if ((nAdsCnt % 5) == 0)
				GetComponent<CPopupManager>().ShowNotice(string.Empty, 102);
			else
				GetComponent<CPopupManager>().ShowNotice(string.Empty, 103);
		}
		else
		{
			// 충전소
			GameObject.FindGameObjectWithTag("UIFree").GetComponent<CUIFreeManager>().FinishAds();
		}
	}

	void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("Ads Failed To Load : " + args.Message);
	}
}
