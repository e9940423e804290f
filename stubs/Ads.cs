// Stand-ins for the ad services the menu calls: Chartboost's SDK and the AdMob interstitial wrapper
// admobe. No ad network here: each request is logged.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location)
        {
            Host.Log("Chartboost cacheInterstitial " + location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Host.Log("Chartboost showInterstitial " + location);
        }
    }
}

public class admobe
{
    public static Interstitial interstitial = new Interstitial();

    public class Interstitial
    {
        public void Show()
        {
            Host.Log("AdMob interstitial Show");
        }
    }
}
