// Stand-in for the Google Mobile Ads SDK's types that only the SDK's own interfaces in src/ name.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdPosition
    {
    }

    public class CustomNativeTemplateAd
    {
    }
}
