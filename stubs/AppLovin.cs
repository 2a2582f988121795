// Stand-in for the AppLovin ads SDK: an interstitial is only logged, never shown.
using UnityEngine;

public static class AppLovin
{
    public static void ShowInterstitial()
    {
        Debug.Log("AppLovin: an interstitial ad would show here");
    }
}
