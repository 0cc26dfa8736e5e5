using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RewardFullScreenAd1 : MonoBehaviour {

    private InterstitialAd interstitial;
    public static RewardFullScreenAd1 instance;
    public int AdManagerTag;

    private void Awake()
    {
        AdManagerTag = 0;
        MakeSingletone();
    }

    private void MakeSingletone()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            RequestInterstitial();
            DontDestroyOnLoad(gameObject);
        }
    }

    void RequestInterstitial()
    {
        try
        {
#if UNITY_ANDROID
            string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
#elif UNITY_IPHONE
            string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
#else
            string adUnitId = "unexpected_platform";
#endif

            // Initialize an InterstitialAd.
            this.interstitial = new InterstitialAd(adUnitId);
            this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
            this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            this.interstitial.OnAdOpening += HandleInterstitialOpened;
            this.interstitial.OnAdClosed += HandleInterstitialClosed;
            this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load the interstitial with the request.
            this.interstitial.LoadAd(createAdRequest());
        }
        catch (System.Exception e)
        {
            Debug.Log("Erro : " + e.Message);
        }
    }

    private AdRequest createAdRequest()
    {


        return new AdRequest
                     .Builder()
                     .Build();

    }

    public bool IsAdReadyToLoad()
    {
        if (this.interstitial.IsLoaded())
        {
            return true;
        }
        else
        {
            this.interstitial.LoadAd(createAdRequest());
            return false;
        }
    }

    public void ShowInterstitial(int tag)
    {
        AdManagerTag = tag;
        try
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {

                this.interstitial.LoadAd(createAdRequest());
                if (AdManagerTag == 0)
                {
                    GameMenuController.instance.tvErrorText.gameObject.SetActive(true);
                }
                else
                {
                    BombController.instance.tvErrorText.gameObject.SetActive(true);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Erro : " + e.Message);
        }
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {

    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {


    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        this.interstitial.LoadAd(createAdRequest());
        PlayerPrefs.SetInt("Ad", PlayerPrefs.GetInt("Ad") - 1);
        if (AdManagerTag == 0)
        {
            GameMenuController.instance.tvRemainingAd.text = "Remaining Ad to Show : " + PlayerPrefs.GetInt("Ad");
            GameMenuController.instance.tvErrorText.gameObject.SetActive(false);
        }
        else
        {
            BombController.instance.tvRemainingAd.text = "Remaining Ad to Show : " + PlayerPrefs.GetInt("Ad");
            BombController.instance.tvErrorText.gameObject.SetActive(false);
        }

    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {

    }
}
