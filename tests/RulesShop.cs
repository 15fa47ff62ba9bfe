// A shop purchase the store answers paid (set here alone) pays the product's coins.
using UnityEngine.Purchasing;
using Xunit;

[Collection("Rules")]
public class ShopRules
{
	public ShopRules()
	{
		RulesGame.Up();
	}

	[Fact]
	public void PaidPurchasePaysTheProductsCoins()
	{
		CUIShopManager shop = RulesGame.Shop;
		int nOld = CSystemConfig.GetCoin();
		int nOldBought = CSystemConfig.GetBuyCoinCnt(2);
		Store.PaymentAnswer = id => true;
		try
		{
			shop.Show();
			shop.OnClickBuyCoin(2);
		}
		finally
		{
			Store.PaymentAnswer = id => false;
		}

		Assert.Equal(nOld + 1500, CSystemConfig.GetCoin());
		Assert.Equal(nOldBought + 1, CSystemConfig.GetBuyCoinCnt(2));
	}
}
