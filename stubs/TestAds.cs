// Stand-in for the ad service, which is not rebuilt here: it shows no ad, and says that one
// would show.
using System;
using UnityEngine;

public class TestAds : MonoBehaviour
{
    public void Interstitials() => Console.WriteLine("TestAds: an interstitial ad would show here");
}
