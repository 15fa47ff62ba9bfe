// Stands in for the ad SDK's interstitial: loads for an ad unit (failing without one); a loaded
// one shows once, then must be loaded again. Printed with "[Ads]".
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		private string m_strAdUnitId;
		private bool m_bLoaded = false;

		public InterstitialAd(string adUnitId)
		{
			m_strAdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(m_strAdUnitId))
			{
				m_bLoaded = false;
				Console.WriteLine("[Ads] interstitial failed to load: no ad unit id");
				if (OnAdFailedToLoad != null)
				{
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
				}
				return;
			}

			m_bLoaded = true;
			Console.WriteLine("[Ads] interstitial loaded for " + m_strAdUnitId);
		}

		public bool IsLoaded()
		{
			return m_bLoaded;
		}

		public void Show()
		{
			if (!m_bLoaded)
			{
				return;
			}

			m_bLoaded = false;
			Console.WriteLine("[Ads] interstitial shown, closed");
		}
	}
}
