// Stand-in for the Heyzap ad SDK: ad services are not rebuilt here. Each call prints what was
// asked; no ad is fetched or shown.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) { Console.WriteLine("Heyzap: start for " + publisherId); }
    }

    public static class HZIncentivizedAd
    {
        public static void Fetch() { Console.WriteLine("Heyzap: fetch incentivized ad"); }
        public static void Show() { Console.WriteLine("Heyzap: show incentivized ad"); }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { Console.WriteLine("Heyzap: show interstitial ad"); }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("Heyzap: show banner at " + options.Position); }
        public static void Hide() { Console.WriteLine("Heyzap: hide banner"); }
    }
}
