// A shop purchase: the store answers unpaid (no coins); set paid here alone, it pays the product's coins.
using UnityEngine.Purchasing;
using Xunit;

[Collection("Rules")]
public class ShopRules
{
	public ShopRules()
	{
		RulesGame.Up();
	}

	[Theory]
	[InlineData(false, 0, 0)]
	[InlineData(true, 1500, 1)]
	public void PurchasePaysTheProductsCoinsOnlyWhenPaid(bool bPaid, int nCoin, int nBought)
	{
		CUIShopManager shop = RulesGame.Shop;
		int nOld = CSystemConfig.GetCoin();
		int nOldBought = CSystemConfig.GetBuyCoinCnt(2);
		Store.PaymentAnswer = id => bPaid;
		try
		{
			shop.Show();
			shop.OnClickBuyCoin(2);
		}
		finally
		{
			Store.PaymentAnswer = id => false;
		}

		Assert.Equal(nOld + nCoin, CSystemConfig.GetCoin());
		Assert.Equal(nOldBought + nBought, CSystemConfig.GetBuyCoinCnt(2));
	}
}
