// Stand-in for the ad service, not the real one: the scene object "AdMobNorreRixController" that
// the game asks to hide its banner and show an interstitial; it only logs and records the asks.
using System.Collections.Generic;
using UnityEngine;

public class AdMobNorreRixController : MonoBehaviour
{
    public readonly List<string> asked = new List<string>();
    public void HideAdmobBanner() => Ask("HideAdmobBanner");
    public void AdmobInterShow() => Ask("AdmobInterShow");
    void Ask(string what)
    {
        asked.Add(what);
        Debug.Log("Ad service stand-in: " + what);
    }
}
