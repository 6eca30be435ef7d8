// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service; Show prints one line that an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show() => Console.WriteLine("Ads stand-in: an ad was shown");
    }
}
