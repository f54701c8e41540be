// Stand-ins for the services the game calls: UnityToJava (the Android side, which shows ads, takes
// payments and submits scores) and GoogleAdmob (ads and purchases). They log and record each call
// and answer nothing: no payment is ever made and nothing is credited. Own code.
using System.Collections.Generic;
using UnityEngine;

public class UnityToJava
{
    public static readonly UnityToJava Instance = new UnityToJava();
    /// <summary>Each call: the method name, then its arguments.</summary>
    public readonly List<object[]> calls = new List<object[]>();

    public void UnityToJavaMethod(string method, params object[] args)
    {
        var call = new List<object> { method };
        call.AddRange(args);
        calls.Add(call.ToArray());
        Debug.Log("UnityToJava: " + string.Join(", ", call));
    }
}

public class GoogleAdmob
{
    public static readonly GoogleAdmob Instance = new GoogleAdmob();
    public void InitAdmobInterstitialAd() => Debug.Log("GoogleAdmob: interstitial ad");
    /// <summary>Always unpaid.</summary>
    public bool PurchaseItem()
    {
        Debug.Log("GoogleAdmob: purchase unpaid");
        return false;
    }
}
