using GoogleMobileAds.Api;
using System;
using UnityEngine;

/// <summary>
/// Persistent interstitial without a reward, one singleton per subclass. It shows the ad when one
/// is loaded, otherwise asks for a new one, and asks for the next once an ad is closed.
/// </summary>
public class InterstitialAdScript<T> : MonoBehaviour where T : InterstitialAdScript<T> {

    private InterstitialAd interstitial;
    public static T instance;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = (T)this;
            RequestInterstitial();
            DontDestroyOnLoad(gameObject);
        }
    }

    void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
#else
        string adUnitId = "unexpected_platform";
#endif
        this.interstitial = new InterstitialAd(adUnitId);
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
        this.interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            this.interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        this.interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
