/*
 * Contract that initializes the mobile ads SDK with the app's ID.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
