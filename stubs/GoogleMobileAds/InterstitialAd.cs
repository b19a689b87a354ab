// Stand-in for the Google Mobile Ads plugin's GoogleMobileAds.Api.InterstitialAd: loads at once;
// a shown ad is no longer loaded until LoadAd again.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
        }
    }
}
