// Stand-in for the Heyzap ad SDK: there is no ad service here, so each call is only logged.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 1;

        public static void Start(string publisherId, int flags) => Debug.Log("HeyzapAds.Start " + publisherId);
    }

    public static class HZInterstitialAd
    {
        public static void Fetch() => Debug.Log("HZInterstitialAd.Fetch");
    }
}
