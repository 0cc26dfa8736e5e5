/*
 * Runs the menu scene's intro and decoration loop, and holds a few button handlers. Start launches
 * two coroutines that run side by side. One reveals the title text, plays a sound and a particle
 * burst, zooms the menu buttons in, and starts background music according to a saved preference.
 * The other replays a ball-and-birds animation cycle forever. The button handlers play the click
 * sound, and one of them also requests an interstitial ad. The panel slide and bomb fade
 * coroutines each run their own timed animation sequence.
 */
using System.Collections;
using UnityEngine;

public class ExtraItemController : MonoBehaviour {

    [SerializeField]
    GameObject BallOne;
    public GameObject GreenParticles;
    public GameObject YellowParticles;
    public GameObject ParticleAnim;
    public GameObject YellowBird;
    public GameObject GreenBird;
    public GameObject AppText;
    public Sprite[] img;

    [SerializeField]
    Animator PlayButtonAnim;
    [SerializeField]
    Animator BgSoundAnim;
    [SerializeField]
    Animator SoundAnim;
    [SerializeField]
    Animator ShareAnim;
    [SerializeField]
    Animator MoreGameAnim;
    [SerializeField]
    Animator GiftButtonAnim;
    [SerializeField]
    Animator infoButton;
    [SerializeField]
    GameObject GameEnablePanel;

    [SerializeField]
    Animator BombAnim;

    // Use this for initialization
    void Start () {
        // The two coroutines keep separate timelines, so the title sequence and the ball loop
        // overlap rather than running one after the other.
        StartCoroutine(TextAnimation());
        StartCoroutine(PlayBallAnimation());
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Timeline: text appears at 0.5 s, sound and particles follow at 0.6 s, and the buttons zoom
    /// and music starts at 3.6 s.
    /// </summary>
    IEnumerator TextAnimation()
    {
        Debug.Log("Animation Play");
        yield return CoroutineUtil.WaitForRealSecond(0.5f);
        AppText.SetActive(true);
        yield return CoroutineUtil.WaitForRealSecond(0.1f);
        GetComponent<AudioSource>().Play();
        if (ParticleAnim)
        {
            GetComponent<AudioSource>().Play();
            GameObject obj = Instantiate(ParticleAnim, new Vector3(0.66f, 4.04f, 0), ParticleAnim.transform.rotation);
            // Destroying the clone after the particle start lifetime stops spent effect objects
            // from piling up in the scene.
            Destroy(obj, obj.GetComponent<ParticleSystem>().startLifetime);
        }

        yield return CoroutineUtil.WaitForRealSecond(3);
        PlayButtonAnim.Play("ZoomOut");
        BgSoundAnim.Play("BtnZoomOut");
        SoundAnim.Play("BtnZoomOut");
        ShareAnim.Play("BtnZoomOut");
        MoreGameAnim.Play("BtnZoomOut");
        infoButton.Play("BtnZoomOut");
        // A missing key counts as music on and is saved as 1, so later checks find it; any stored
        // value other than 1 leaves the music off.
        if (PlayerPrefs.HasKey("IsMusicOn"))
        {
            if (PlayerPrefs.GetInt("IsMusicOn") == 1)
            {
                MusicController.instance.PlayBackgroundSound();
            }
        }
        else
        {
            PlayerPrefs.SetInt("IsMusicOn" , 1);
            MusicController.instance.PlayBackgroundSound();
        }        
        yield return CoroutineUtil.WaitForRealSecond(0.5f);
    }

    /// <summary>
    /// One cycle waits 1 + 1 + 1 + 5.5 + 0.5 = 9 seconds, spawns the impact particles, then starts
    /// a fresh copy of itself, so the loop lasts as long as this behaviour is running.
    /// </summary>
    IEnumerator PlayBallAnimation()
    {
        yield return CoroutineUtil.WaitForRealSecond(1);
        BallOne.GetComponent<Animator>().Play("ZoomOut");
        yield return CoroutineUtil.WaitForRealSecond(1);
        BallOne.GetComponent<Animator>().Play("ZoomIn");
        YellowBird.GetComponent<Animator>().Play("YellowBirdLive");
        GreenBird.GetComponent<Animator>().Play("GreenBirdLive");
        yield return CoroutineUtil.WaitForRealSecond(1);
        BallOne.GetComponent<Animator>().Play("Path");
        yield return CoroutineUtil.WaitForRealSecond(5.5f);
        // The impact sound plays half a second before the ball and birds drop back to Idle.
        MusicController.instance.PlayBallImpactToTargetMusic();
        yield return CoroutineUtil.WaitForRealSecond(0.5f);
        YellowBird.GetComponent<Animator>().Play("Idle");
        GreenBird.GetComponent<Animator>().Play("Idle");
        BallOne.GetComponent<Animator>().Play("Idle");        
        if (GreenParticles)
        {
            GameObject green = Instantiate(GreenParticles, new Vector3(12, 3, 0), GreenParticles.transform.rotation);
            Destroy(green, green.GetComponent<ParticleSystem>().startLifetime);
        }

        if (YellowParticles)
        {
            GameObject yellow = Instantiate(YellowParticles, new Vector3(12, 2, 0), YellowParticles.transform.rotation);
            Destroy(yellow, yellow.GetComponent<ParticleSystem>().startLifetime);
        }        
        StartCoroutine(PlayBallAnimation());
    }

    /// <summary>
    /// Despite its name, it only plays the click sound and asks for an interstitial; it shows no
    /// panel.
    /// </summary>
    public void SlideInBombPanel()
    {
        MusicController.instance.PlayButtonSound();
        InterstitialAdForLevelScript.instance.ShowInterstitial();
    }

    IEnumerator DisplayBombEnableMsgPanel()
    {        
        GameEnablePanel.SetActive(true);
        GameEnablePanel.GetComponent<Animator>().Play("SlideIn");        
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
    }

    IEnumerator HideBombEnableMsgPanel()
    {
        // SlideOut plays first and the panel is deactivated only after the one-second wait, so the
        // animation stays visible.
        GameEnablePanel.GetComponent<Animator>().Play("SlideOut");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        GameEnablePanel.SetActive(false);
    }

    /// <summary>
    /// Only plays the button sound.
    /// </summary>
    public void ShowVideo()
    {
        MusicController.instance.PlayButtonSound();
    }

    public void BombDisable()
    {
        MusicController.instance.PlayButtonSound();
        StartCoroutine(HideBombEnableMsgPanel());
    }

    /// <summary>
    /// Alternates fade out and fade in every second, a two-second period, restarting itself
    /// indefinitely.
    /// </summary>
    IEnumerator FadeInOutBomb()
    {
        BombAnim.Play("BombFadeOut");     
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        BombAnim.Play("BombFadeIn");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1.0f));
        StartCoroutine(FadeInOutBomb());
    }    
}
