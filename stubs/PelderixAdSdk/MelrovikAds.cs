// Stand-in for the ad SDK: no ads are shown; each call is printed and kept in a list.
using System;
using System.Collections.Generic;

namespace PelderixAdSdk
{
    public interface IuserInIcentivizedCallback
    {
        void incentivizeUsers();
    }

    public static class AdNetworkID_Android
    {
        public const string PACKAGE_NAME = "com.example.parking";
    }

    public static class MelrovikAds
    {
        public static readonly List<string> calls = new List<string>();

        private static void Record(string call)
        {
            calls.Add(call);
            Console.WriteLine("ad " + call);
        }

        public static void destroyBanners() => Record("destroyBanners");
        public static void getInterestitial(string placement) => Record("getInterestitial " + placement);
        public static void getExitAd(string placement) => Record("getExitAd " + placement);
        public static void logScreen(string text) => Record("logScreen " + text);

        // The video counts as watched at once.
        public static void showVideoAd(IuserInIcentivizedCallback callback)
        {
            Record("showVideoAd");
            callback.incentivizeUsers();
        }
    }
}
