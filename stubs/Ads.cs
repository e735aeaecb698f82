// Stand-in for the mobile ads SDK (AdmobAd, AdmobAdAgent): no ad service is reached; loads and shows are logged only.
using System;
using UnityEngine;

namespace GoogleMobileAdsAdMob { }
namespace GoogleMobileAdsAdmobAndroid { }
namespace GoogleMobileAdsAdmobIOS { }

public class AdmobAd
{
    public enum AdLayout { Top_Centered, Top_Left, Top_Right, Bottom_Centered, Bottom_Left, Bottom_Right, Middle_Centered }
    public enum TagForChildrenDirectedTreatment { Unset, Yes, No }
    static readonly AdmobAd instance = new AdmobAd();
    public static AdmobAd Instance() { return instance; }
    public void LoadBannerAd(Vector2 size, AdLayout layout, Vector3 offset, bool hidden, object extras, TagForChildrenDirectedTreatment tag) { Debug.Log("Ads: banner not loaded (no ad service)"); }
    public void ShowBannerAd() { }
    public void HideBannerAd() { }
    public void LoadInterstitialAd(bool hidden) { Debug.Log("Ads: interstitial not loaded (no ad service)"); }
    public void ShowInterstitialAd() { }
}

public static class AdmobAdAgent
{
    /// <summary>
    /// Neither event is ever raised in this stub, because no ad is ever received.
    /// </summary>
    public static event Action<string> OnFailedToReceiveAdInterstitial;
    public static event Action OnReceiveAdInterstitial;
}
