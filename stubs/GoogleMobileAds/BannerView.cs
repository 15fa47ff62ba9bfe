// Stands in for the ad SDK's banner view: loads for an ad unit (failing without one), then shows
// and hides; a loaded banner is shown until hidden, as a banner view is. Printed with "[Ads]".
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		private string m_strAdUnitId;
		private AdSize m_adSize;
		private AdPosition m_adPosition;
		private bool m_bLoaded = false;
		private bool m_bShown = true;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_strAdUnitId = adUnitId;
			m_adSize = adSize;
			m_adPosition = position;
		}

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(m_strAdUnitId))
			{
				m_bLoaded = false;
				Console.WriteLine("[Ads] banner failed to load: no ad unit id");
				if (OnAdFailedToLoad != null)
				{
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
				}
				return;
			}

			m_bLoaded = true;
			Console.WriteLine("[Ads] banner " + m_adSize + " loaded for " + m_strAdUnitId + " at " + m_adPosition
				+ (m_bShown ? ", shown" : ", hidden"));
		}

		public void Show()
		{
			if (m_bLoaded && !m_bShown)
			{
				Console.WriteLine("[Ads] banner shown");
			}
			m_bShown = true;
		}

		public void Hide()
		{
			if (m_bLoaded && m_bShown)
			{
				Console.WriteLine("[Ads] banner hidden");
			}
			m_bShown = false;
		}
	}
}
