// Stand-in for the AdMob interstitial plug-in, an ad service that is not rebuilt here: it shows no ad.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public void showInterstitialImmediately()
    {
        Console.WriteLine("AdMob stand-in: an interstitial ad was asked for");
    }
}
