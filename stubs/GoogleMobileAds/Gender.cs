// Stand-in for the Google Mobile Ads plugin's GoogleMobileAds.Api.Gender.
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
