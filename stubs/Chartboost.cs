// Stand-in for the Chartboost ad SDK: ad services are not rebuilt here. Each call prints what was
// asked; no ad is cached or shown.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) { Console.WriteLine("Chartboost: cache interstitial"); }
        public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: show interstitial"); }
    }
}
