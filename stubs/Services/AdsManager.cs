// Stand-in for the game's ads service (Chartboost and AdMob interstitials). There is no ad service
// here: each call only logs that an interstitial was asked for.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void showInterstitialAdsInCounter()
    {
        Debug.Log("AdsManager: interstitial asked");
    }

    public void showChartBoostInterstitial()
    {
        Debug.Log("AdsManager: Chartboost interstitial asked");
    }
}
