/*
 * Tracks the stored "Bomb" count, spends one bomb to show the Bomb object, and keeps the count
 * labels up to date. With no bombs and no countdown running, it slides in a message panel and
 * starts a looping blink animation on the bomb. On Start, when GameController's return-life flag
 * is 1, it measures the seconds since a saved "Date". It then either clears the countdown state or
 * stores the time still left. ShowVideo hands off to one of three ad singletons, whose close
 * handlers write back into tvRemainingAd, tvErrorText, isBobmGet and UpdateBombText. All waits use
 * real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombController : MonoBehaviour {
    /// <summary>
    /// Set only by the first BombController whose Start runs; later ones leave it unchanged.
    /// </summary>
    public static BombController instance;

    [SerializeField]
    GameObject GameEnablePanel;
    [SerializeField]
    Button btnBomb;
    [SerializeField]
    GameObject Bomb, BombChild;
    [SerializeField]
    GameObject BgPanel;
    [SerializeField]
    Animator BombAnim;
    [SerializeField]
    Text textOops, textRewared;
   
    /// <summary>
    /// Public because the ad classes write to these labels when an ad fails to load or closes.
    /// </summary>
    public Text tvRemainingAd, tvErrorText;
    public GameObject CountDownTimer;
    /// <summary>
    /// Set true by the ad close handler when an ad grants a bomb; while true, ShowVideo shows an
    /// error instead of an ad.
    /// </summary>
    public bool isBobmGet; 
    /// <summary>
    /// Set by FadeInOutBomb and guards SlideInBombPanel from starting a second blink loop.
    /// </summary>
    bool isBombBlinking;
    
    // Start is called before the first frame update
    void Start() {
        isBobmGet = false;
        if (instance == null)
        {
            instance = this;
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows 0 here and on
        // the button.
        tvRemainingAd.text = "Remaining Ad to Show : " + PlayerPrefs.GetInt("Ad");
        btnBomb.GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Bomb");
        if (GameController.instance.GetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE) == 1)
        {
            CountDownTimer.SetActive(true);
            string playTime = GameController.instance.GetStringValue("Date");
            var oldTime = System.DateTime.Parse(playTime);
            var curTime = System.DateTime.Now;
            float second = (curTime - oldTime).Seconds;
            float minute = (curTime - oldTime).Minutes;
            float hour = (curTime - oldTime).Hours;
            float day = (curTime - oldTime).Days;
            // Rebuilds the whole elapsed time in seconds from its parts; e.g. 1 day 2 h 3 min 4 s
            // gives 4 + 180 + 7200 + 86400 = 93784.
            float total = second + minute * 60 + hour * 3600 + day * 86400;
            Debug.Log("Timer : " + total);
            Debug.Log("dailog : " + GameController.instance.timerDialogTime);
            // A negative remainder means the countdown ran out: the flag is cleared, TIME goes
            // back to the full timerDialogTime, and the saved keys are removed; e.g. 600 − 120 =
            // 480 seconds are stored as still left.
            if (GameController.instance.timerDialogTime - total < 0)
            {
                GameController.instance.SetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE, 0);
                GameController.instance.SetFloatValue(GameController.instance.TIME, GameController.instance.timerDialogTime);
                PlayerPrefs.DeleteKey("FirstTimes");
                CountDownTimer.gameObject.SetActive(false);
                PlayerPrefs.DeleteKey("Date");
            }
            else
            {
                GameController.instance.SetFloatValue(GameController.instance.TIME, GameController.instance.timerDialogTime - total);
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void SlideInBombPanel()
    {
        MusicController.instance.PlayButtonSound();
        if (PlayerPrefs.GetInt("Bomb") > 0)
        {
            // While the Bomb object is already shown, taps do not spend another bomb.
            if (!Bomb.activeInHierarchy)
            {
                PlayerPrefs.SetInt("Bomb", PlayerPrefs.GetInt("Bomb") - 1);
                btnBomb.GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Bomb");
                BombChild.SetActive(true);
                Bomb.SetActive(true);

            }
        }
        else {
            // With no bombs left, the panel only appears when no reward countdown is running.
            if (GameController.instance.GetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE) == 0)
            {
                StartCoroutine(DisplayBombEnableMsgPanel());
                // One blink loop at a time; it goes on restarting itself.
                if (!isBombBlinking)
                    StartCoroutine(FadeInOutBomb());

            }
        }
    }

    IEnumerator DisplayBombEnableMsgPanel()
    {
        if (PlayerPrefs.GetInt("Bomb") > 0)
        {
            textRewared.text = PlayerPrefs.GetInt("Bomb") + " Bomb available";
        }
        BgPanel.SetActive(true);
        // Blocks bomb dragging in BombTouchScript while the panel is up.
        GamePlayScript1.instance.isTouchEnable = false;
        GameEnablePanel.SetActive(true);
        BgPanel.GetComponent<Animator>().Play("FadeIn");
        GameEnablePanel.GetComponent<Animator>().Play("SlideIn");

        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));

    }

    IEnumerator HideBombEnableMsgPanel()
    {
        GamePlayScript1.instance.isTouchEnable = true;
        BgPanel.GetComponent<Animator>().Play("FadeOut");
        GameEnablePanel.GetComponent<Animator>().Play("SlideOut");
        // The objects are turned off only after the fade and slide animations have had one real
        // second to play.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        BgPanel.SetActive(false);
        GameEnablePanel.SetActive(false);
    }

   

    public void ShowVideo()
    {
        MusicController.instance.PlayButtonSound();
        if (!isBobmGet)
        {
            // The stored "Ad" value picks the ad object: 3 uses RewardFullScreenAd1, 2 uses
            // RewardFullScreenAd2, anything else uses RewardFullScreenAd; tag 1 routes their
            // callbacks to BombController.
            if (PlayerPrefs.GetInt("Ad") == 3)
            {
                RewardFullScreenAd1.instance.ShowInterstitial(1);
            }
            else if (PlayerPrefs.GetInt("Ad") == 2)
            {
                RewardFullScreenAd2.instance.ShowInterstitial(1);
            }
            else
            {
                RewardFullScreenAd.instance.ShowInterstitial(1);
            }
        }
        else
        {
            tvErrorText.text = "Wait 10 Minitus For Next Bobm";
            tvErrorText.gameObject.SetActive(true);
        }
    }

    public void HideBombPanelAfterAd()
    {
    }

    public void BombDisable()
    {
        MusicController.instance.PlayButtonSound();
        StartCoroutine(HideBombEnableMsgPanel());
    }

    IEnumerator FadeInOutBomb()
    {
        isBombBlinking = true;
        // Each cycle lasts two real seconds and then starts a fresh copy of itself.
        BombAnim.Play("BombFadeOut");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        BombAnim.Play("BombFadeIn");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        StartCoroutine(FadeInOutBomb());
    }

    public void UpdateBombText()
    {
        // Called by the ad reward handler after the stored count goes up.
        btnBomb.GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Bomb");
        textOops.text = PlayerPrefs.GetInt("Bomb") + " Bomb available";
        textRewared.text = PlayerPrefs.GetInt("Bomb") + " Bomb available";
    }
}
