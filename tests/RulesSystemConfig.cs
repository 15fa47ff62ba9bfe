// CSystemConfig's wallet and ads waits, and the saved progress read back after a restart.
using System;
using UnityEngine;
using Xunit;

[Collection("Rules")]
public class SystemConfigRules
{
	public SystemConfigRules()
	{
		RulesGame.Up();
	}

	[Fact]
	public void SpendingNeedsTheWholePriceAndMayEmptyTheWallet()
	{
		// The balance is 100. A price of 101 fails and leaves the balance as it was, while a price
		// of exactly 100 succeeds and empties it.
		CSystemConfig.SetCoin(100);

		Assert.False(CSystemConfig.UseCoin(101));
		Assert.Equal(100, CSystemConfig.GetCoin());
		Assert.True(CSystemConfig.UseCoin(100));
		Assert.Equal(0, CSystemConfig.GetCoin());
	}

	[Fact]
	public void EarnedCoinsCountForTheCoinAchievement()
	{
		CSystemConfig.SetCoin(40);
		int nEarned = CAchievementsInfo.GetAchievementValue(6);

		// AddCoin returns the new balance, 40 + 250 = 290. Achievement 6 is checked as a
		// difference because earlier tests also add to it.
		Assert.Equal(290, CSystemConfig.AddCoin(250));
		Assert.Equal(290, CSystemConfig.GetCoin());
		Assert.Equal(nEarned + 250, CAchievementsInfo.GetAchievementValue(6));
	}

	[Fact]
	public void AdsWaitIsShownInWholeSecondsAndEndsAtZero()
	{
		// 2999999999 ticks is just under 300 s at 10,000,000 ticks a second, and the wait shows
		// 299, so the part-second is dropped.
		CSystemConfig.SetNextAdsTime(DateTime.UtcNow.Ticks + 2999999999L);
		Assert.Equal(299, CSystemConfig.GetRemainAdsTime());

		// A time already past reads as 0, not as a negative wait.
		CSystemConfig.SetNextAdsTime(DateTime.UtcNow.Ticks - 1);
		Assert.Equal(0, CSystemConfig.GetRemainAdsTime());
	}

	[Fact]
	public void SavedProgressIsReadBackAfterARestart()
	{
		CSystemConfig.SetCoin(1234);
		CSystemConfig.SetSound(false);
		CSystemConfig.SetRemainAdsTime();
		CSystemConfig.SetBuyCoinCnt(3, 0);
		CSystemConfig.AddBuyCoinCnt(3);
		CSystemConfig.AddBuyCoinCnt(3);
		CSystemConfig.SetTotalPlayCnt(40);
		CSystemConfig.SetTodayPlayCnt(0);
		CSystemConfig.AddTotalPlayCnt();
		// With today's count at 0, AddTotalPlayCnt raises the total to 41 and today's count to 1.
		Assert.Equal(1, CSystemConfig.GetTodayPlayCnt());
		CUserInfo.SetMultiUserName("Runner 7");
		PlayerPrefs.Save();
		// Save writes the prefs file, and the balance is then changed to 5 after the save; reading
		// 1234 back shows the value came from the file.
		CSystemConfig.SetCoin(5);

		// The restart: the prefs file read again, then the loader's Awake.
		PlayerPrefs.UseFile(RulesGame.PrefsFile);
		// Awake is invoked by name through SendMessage, so the loader reads the stores back from
		// the prefs.
		new GameObject("RulesLoader").AddComponent<CCommonLoadManager>().SendMessage("Awake");

		Assert.Equal(1234, CSystemConfig.GetCoin());
		Assert.False(CSystemConfig.IsSound());
		Assert.InRange(CSystemConfig.GetRemainAdsTime(), 290, 300);
		Assert.Equal(2, CSystemConfig.GetBuyCoinCnt(3));
		Assert.Equal(41, CSystemConfig.GetTotalPlayCnt());
		Assert.Equal(0, CSystemConfig.GetTodayPlayCnt());
		Assert.Equal("Runner 7", SecurityPlayerPrefs.GetString("MultiUserName", "00"));
	}
}
