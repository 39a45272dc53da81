// Stand-ins for the ad SDKs the game calls (Unity Ads, Chartboost, AppLovin), which can't be had
// here: plain replacements that show no ad and print one "ad: ..." line for each call.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("ad: Advertisement.Initialize " + gameId);
        }

        // Ready once initialised.
        public static bool IsReady()
        {
            Console.WriteLine("ad: Advertisement.IsReady " + initialized);
            return initialized;
        }

        public static void Show() => Console.WriteLine("ad: Advertisement.Show");
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("ad: Chartboost.cacheInterstitial " + location);
        public static void showInterstitial(CBLocation location) => Console.WriteLine("ad: Chartboost.showInterstitial " + location);
    }
}

public static class AppLovin
{
    public static void InitializeSdk() => Console.WriteLine("ad: AppLovin.InitializeSdk");
    public static void ShowAd(float x, float y) => Console.WriteLine(FormattableString.Invariant($"ad: AppLovin.ShowAd {x} {y}"));
}
