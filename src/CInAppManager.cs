/*
 * Acts as the store's listener: InitInApp registers the product IDs, and the store then calls back
 * OnStoreReady (which sets m_bReady), OnPurchasePaid or OnPurchaseNotPaid. Product IDs, coin
 * amounts and prices share one index, 0 to 5.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The shop's six coin products: their coins and store prices, and buying them.
/// </summary>
public class CInAppManager : MonoBehaviour, IStoreListener
{
	private string[]		m_strProductID = new string[] { "coin_000", "coin_001", "coin_002", "coin_003", "coin_004", "coin_005" };
	/// <summary>
	/// Runs parallel to m_strProductID, so index 2 is coin_002 and is worth 1500 coins.
	/// </summary>
	private int[]			m_nCoin = new int[] { 300, 700, 1500, 3200, 7000, 15000 };

	private bool			m_bReady = false;

	public void InitInApp()
	{
		Store.Initialize(m_strProductID, this);
	}

	public bool IsReadyInApp()
	{
		return m_bReady;
	}

	public int GetCoin(int nIndex)
	{
		return m_nCoin[nIndex];
	}

	public string GetLocalizedPrice(int nIndex)
	{
		return Store.GetLocalizedPrice(m_strProductID[nIndex]);
	}

	public void BuyCoin(int nIndex)
	{
		Store.Purchase(m_strProductID[nIndex]);
	}

	public void OnStoreReady()
	{
		m_bReady = true;
	}

	public void OnPurchasePaid(string strProductID)
	{
		// The position of the paid product in the ID list chooses both its coin amount and the
		// purchase counter to increase.
		int nIndex = System.Array.IndexOf(m_strProductID, strProductID);

		GameObject.FindGameObjectWithTag("UIShop").GetComponent<CUIShopManager>().AddCoin(m_nCoin[nIndex]);
		CSystemConfig.AddBuyCoinCnt(nIndex);
	}

	public void OnPurchaseNotPaid(string strProductID)
	{
		Debug.Log("InApp Not Paid : " + strProductID);
	}
}
