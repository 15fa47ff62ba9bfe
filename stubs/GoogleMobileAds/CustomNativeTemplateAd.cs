// Stands in for the ad SDK's custom native ad: named only by CustomNativeEventArgs, nothing calls it.
namespace GoogleMobileAds.Api
{
	public class CustomNativeTemplateAd
	{
	}
}
