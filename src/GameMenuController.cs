/*
 * Runs a level-select screen. Awake seeds first-run progress in PlayerPrefs and gathers the
 * per-level star image arrays into one list. Start fades out a cover panel, paints cleared levels
 * and their star ratings through LevelSetUp, and recomputes a countdown held by GameController
 * from a saved date. PlayerPrefs "OpenLevel" holds how many levels are cleared, and keys "1" to
 * "115" hold each level's star count. Clicking a button loads that level's scene after a fade-in,
 * provided it is no more than one past the cleared count. Escape goes back to "MainScreen".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameMenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach the most recently awakened menu through it.
    /// </summary>
    public static GameMenuController instance;
    [SerializeField]
    private Image[] lockImages;
    [SerializeField]
    private Camera cam;
    [SerializeField]
    private Button[] btnLevel;
    [SerializeField]
    private GameObject FadeInOutPanel;
    [SerializeField]
    private Sprite unLockImg;
    [SerializeField]
    private Sprite Rate;
    [SerializeField]
    private Sprite unRate;

    [SerializeField]
    private Sprite[] ClearedPathSprite;
    [SerializeField]
    private GameObject[] TextOfButtons;

    [SerializeField]
    private Image[] PathOfLevel;
    /// <summary>
    /// Indexed with OpenLevel-1, the circle of the most recently cleared level.
    /// </summary>
    [SerializeField]
    private Animator[] CircleAnims;
    /// <summary>
    /// Position i holds the star images of level i+1, filled in order by Awake. The 100 is only an
    /// initial capacity, and the list grows to 115 entries.
    /// </summary>
    private List<Image[]> alListRateArray = new List<Image[]>(100);

    /// <summary>
    /// Each of level1 to level115 needs at least three images, because LevelSetUp writes indices 0
    /// to 2.
    /// </summary>
    [SerializeField]
    private Image[] level1;
    [SerializeField]
    private Image[] level2;
    [SerializeField]
    private Image[] level3;
    [SerializeField]
    private Image[] level4;
    [SerializeField]
    private Image[] level5;
    [SerializeField]
    private Image[] level6;
    [SerializeField]
    private Image[] level7;
    [SerializeField]
    private Image[] level8;
    [SerializeField]
    private Image[] level9;
    [SerializeField]
    private Image[] level10;
    [SerializeField]
    private Image[] level11;
    [SerializeField]
    private Image[] level12;
    [SerializeField]
    private Image[] level13;
    [SerializeField]
    private Image[] level14;
    [SerializeField]
    private Image[] level15;
    [SerializeField]
    private Image[] level16;
    [SerializeField]
    private Image[] level17;
    [SerializeField]
    private Image[] level18;
    [SerializeField]
    private Image[] level19;
    [SerializeField]
    private Image[] level20;
    [SerializeField]
    private Image[] level21;
    [SerializeField]
    private Image[] level22;
    [SerializeField]
    private Image[] level23;
    [SerializeField]
    private Image[] level24;
    [SerializeField]
    private Image[] level25;
    [SerializeField]
    private Image[] level26;
    [SerializeField]
    private Image[] level27;
    [SerializeField]
    private Image[] level28;
    [SerializeField]
    private Image[] level29;
    [SerializeField]
    private Image[] level30;
    [SerializeField]
    private Image[] level31;
    [SerializeField]
    private Image[] level32;
    [SerializeField]
    private Image[] level33;
    [SerializeField]
    private Image[] level34;
    [SerializeField]
    private Image[] level35;
    [SerializeField]
    private Image[] level36;
    [SerializeField]
    private Image[] level37;
    [SerializeField]
    private Image[] level38;
    [SerializeField]
    private Image[] level39;
    [SerializeField]
    private Image[] level40;
    [SerializeField]
    private Image[] level41;
    [SerializeField]
    private Image[] level42;
    [SerializeField]
    private Image[] level43;
    [SerializeField]
    private Image[] level44;
    [SerializeField]
    private Image[] level45;
    [SerializeField]
    private Image[] level46;
    [SerializeField]
    private Image[] level47;
    [SerializeField]
    private Image[] level48;
    [SerializeField]
    private Image[] level49;
    [SerializeField]
    private Image[] level50;
    [SerializeField]
    private Image[] level51;
    [SerializeField]
    private Image[] level52;
    [SerializeField]
    private Image[] level53;
    [SerializeField]
    private Image[] level54;
    [SerializeField]
    private Image[] level55;
    [SerializeField]
    private Image[] level56;
    [SerializeField]
    private Image[] level57;
    [SerializeField]
    private Image[] level58;
    [SerializeField]
    private Image[] level59;
    [SerializeField]
    private Image[] level60;
    [SerializeField]
    private Image[] level61;
    [SerializeField]
    private Image[] level62;
    [SerializeField]
    private Image[] level63;
    [SerializeField]
    private Image[] level64;
    [SerializeField]
    private Image[] level65;
    [SerializeField]
    private Image[] level66;
    [SerializeField]
    private Image[] level67;
    [SerializeField]
    private Image[] level68;
    [SerializeField]
    private Image[] level69;
    [SerializeField]
    private Image[] level70;
    [SerializeField]
    private Image[] level71;
    [SerializeField]
    private Image[] level72;
    [SerializeField]
    private Image[] level73;
    [SerializeField]
    private Image[] level74;
    [SerializeField]
    private Image[] level75;
    [SerializeField]
    private Image[] level76;
    [SerializeField]
    private Image[] level77;
    [SerializeField]
    private Image[] level78;
    [SerializeField]
    private Image[] level79;
    [SerializeField]
    private Image[] level80;
    [SerializeField]
    private Image[] level81;
    [SerializeField]
    private Image[] level82;
    [SerializeField]
    private Image[] level83;
    [SerializeField]
    private Image[] level84;
    [SerializeField]
    private Image[] level85;
    [SerializeField]
    private Image[] level86;
    [SerializeField]
    private Image[] level87;
    [SerializeField]
    private Image[] level88;
    [SerializeField]
    private Image[] level89;
    [SerializeField]
    private Image[] level90;
    [SerializeField]
    private Image[] level91;
    [SerializeField]
    private Image[] level92;
    [SerializeField]
    private Image[] level93;
    [SerializeField]
    private Image[] level94;
    [SerializeField]
    private Image[] level95;
    [SerializeField]
    private Image[] level96;
    [SerializeField]
    private Image[] level97;
    [SerializeField]
    private Image[] level98;
    [SerializeField]
    private Image[] level99;
    [SerializeField]
    private Image[] level100;
    [SerializeField]
    private Image[] level101;
    [SerializeField]
    private Image[] level102;
    [SerializeField]
    private Image[] level103;
    [SerializeField]
    private Image[] level104;
    [SerializeField]
    private Image[] level105;
    [SerializeField]
    private Image[] level106;
    [SerializeField]
    private Image[] level107;
    [SerializeField]
    private Image[] level108;
    [SerializeField]
    private Image[] level109;
    [SerializeField]
    private Image[] level110;
    [SerializeField]
    private Image[] level111;
    [SerializeField]
    private Image[] level112;
    [SerializeField]
    private Image[] level113;
    [SerializeField]
    private Image[] level114;
    [SerializeField]
    private Image[] level115;

    [SerializeField]
    private GameObject levelHolderPanel;
    private RectTransform levelTransform;
    /// <summary>
    /// Shows the stored "Ad" count, set once in Awake.
    /// </summary>
    public Text tvRemainingAd;
    public Text tvErrorText;
    public Text tvBombCounter;
    public GameObject BombPanel;
    public GameObject CountDownTimer;

    /// <summary>
    /// Reset to false in Start. While it is true, ShowIntertitialAd shows an error text instead of
    /// an ad.
    /// </summary>
    public bool isBobmGet;
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows 0 bombs.
        tvBombCounter.text = "" + PlayerPrefs.GetInt("Bomb");
        instance = this;
        // Runs only when "IsFirstTime" is absent. Progress starts at zero cleared levels and zero
        // stars for every level.
        if (!PlayerPrefs.HasKey("IsFirstTime"))
        {
            PlayerPrefs.SetInt("IsFirstTime", 1);
            PlayerPrefs.SetInt("OpenLevel", 0);
            PlayerPrefs.SetInt("IsMusicOn", 1);
            // Writes keys "1" through "115", one star count per level, matching the 115 level
            // arrays.
            for (int i = 1; i < 116; i++)
            {
                PlayerPrefs.SetInt("" + i, 0);
            }
        }
        tvRemainingAd.text = "Remaining Ad to Show : " + PlayerPrefs.GetInt("Ad");
        // The order of these Adds is what ties list index to level number: index 0 is level1 and
        // index 114 is level115.
        alListRateArray.Add(level1);
        alListRateArray.Add(level2);
        alListRateArray.Add(level3);
        alListRateArray.Add(level4);
        alListRateArray.Add(level5);
        alListRateArray.Add(level6);
        alListRateArray.Add(level7);
        alListRateArray.Add(level8);
        alListRateArray.Add(level9);
        alListRateArray.Add(level10);
        alListRateArray.Add(level11);
        alListRateArray.Add(level12);
        alListRateArray.Add(level13);
        alListRateArray.Add(level14);
        alListRateArray.Add(level15);
        alListRateArray.Add(level16);
        alListRateArray.Add(level17);
        alListRateArray.Add(level18);
        alListRateArray.Add(level19);
        alListRateArray.Add(level20);
        alListRateArray.Add(level21);
        alListRateArray.Add(level22);
        alListRateArray.Add(level23);
        alListRateArray.Add(level24);
        alListRateArray.Add(level25);
        alListRateArray.Add(level26);
        alListRateArray.Add(level27);
        alListRateArray.Add(level28);
        alListRateArray.Add(level29);
        alListRateArray.Add(level30);
        alListRateArray.Add(level31);
        alListRateArray.Add(level32);
        alListRateArray.Add(level33);
        alListRateArray.Add(level34);
        alListRateArray.Add(level35);
        alListRateArray.Add(level36);
        alListRateArray.Add(level37);
        alListRateArray.Add(level38);
        alListRateArray.Add(level39);
        alListRateArray.Add(level40);
        alListRateArray.Add(level41);
        alListRateArray.Add(level42);
        alListRateArray.Add(level43);
        alListRateArray.Add(level44);
        alListRateArray.Add(level45);
        alListRateArray.Add(level46);
        alListRateArray.Add(level47);
        alListRateArray.Add(level48);
        alListRateArray.Add(level49);
        alListRateArray.Add(level50);
        alListRateArray.Add(level51);
        alListRateArray.Add(level52);
        alListRateArray.Add(level53);
        alListRateArray.Add(level54);
        alListRateArray.Add(level55);
        alListRateArray.Add(level56);
        alListRateArray.Add(level57);
        alListRateArray.Add(level58);
        alListRateArray.Add(level59);
        alListRateArray.Add(level60);
        alListRateArray.Add(level61);
        alListRateArray.Add(level62);
        alListRateArray.Add(level63);
        alListRateArray.Add(level64);
        alListRateArray.Add(level65);
        alListRateArray.Add(level66);
        alListRateArray.Add(level67);
        alListRateArray.Add(level68);
        alListRateArray.Add(level69);
        alListRateArray.Add(level70);
        alListRateArray.Add(level71);
        alListRateArray.Add(level72);
        alListRateArray.Add(level73);
        alListRateArray.Add(level74);
        alListRateArray.Add(level75);
        alListRateArray.Add(level76);
        alListRateArray.Add(level77);
        alListRateArray.Add(level78);
        alListRateArray.Add(level79);
        alListRateArray.Add(level80);
        alListRateArray.Add(level81);
        alListRateArray.Add(level82);
        alListRateArray.Add(level83);
        alListRateArray.Add(level84);
        alListRateArray.Add(level85);
        alListRateArray.Add(level86);
        alListRateArray.Add(level87);
        alListRateArray.Add(level88);
        alListRateArray.Add(level89);
        alListRateArray.Add(level90);
        alListRateArray.Add(level91);
        alListRateArray.Add(level92);
        alListRateArray.Add(level93);
        alListRateArray.Add(level94);
        alListRateArray.Add(level95);
        alListRateArray.Add(level96);
        alListRateArray.Add(level97);
        alListRateArray.Add(level98);
        alListRateArray.Add(level99);
        alListRateArray.Add(level100);
        alListRateArray.Add(level101);
        alListRateArray.Add(level102);
        alListRateArray.Add(level103);
        alListRateArray.Add(level104);
        alListRateArray.Add(level105);
        alListRateArray.Add(level106);
        alListRateArray.Add(level107);
        alListRateArray.Add(level108);
        alListRateArray.Add(level109);
        alListRateArray.Add(level110);
        alListRateArray.Add(level111);
        alListRateArray.Add(level112);
        alListRateArray.Add(level113);
        alListRateArray.Add(level114);
        alListRateArray.Add(level115);
        // Time scale persists across scene loads, so it is set back to 1 in case the previous
        // scene left the game paused.
        Time.timeScale = 1;
    }

    void Start()
    {

        isBobmGet = false;
        // Both coroutines start together. LevelSetUp does all its painting before its first yield,
        // so the buttons are set on the first frame.
        StartCoroutine(FadeOutPanel());
         StartCoroutine(LevelSetUp());
        // A stored flag of 1 means a countdown is running. The remaining time is worked out from
        // the date saved when it began.
        if (GameController.instance.GetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE) == 1)
        {
            CountDownTimer.SetActive(true);
            string dateString = GameController.instance.GetStringValue("Date");


            // Converting back to DateTime.
            DateTime stop = DateTime.Parse(dateString);
            DateTime now = DateTime.Now;

            // Total elapsed seconds are rebuilt from the TimeSpan parts, dropping fractions. For
            // example, 1 day 2 h 3 min 4 s gives 4 + 180 + 7200 + 86400 = 93784.
            float Second = (now - stop).Seconds;
            float Mint = (now - stop).Minutes;
            float Hour = (now - stop).Hours;
            float Day = (now - stop).Days;


            float NewTimer = Second + (Mint * 60) + (Hour * 60 * 60) + (Day * 24 * 60 * 60);
            Debug.Log("Timer : " + NewTimer);
            Debug.Log("dailog : " + GameController.instance.timerDialogTime);
            // If more time has passed than timerDialogTime, the countdown is cleared: the flag is
            // reset, TIME is restored to the full value, the saved keys are deleted and the timer
            // is hidden. Otherwise the remainder is stored; for example, 600 minus 250 elapsed
            // stores 350. An exact match stores 0 through the else branch.
            if (GameController.instance.timerDialogTime - NewTimer < 0)
            {
                GameController.instance.SetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE, 0);
                GameController.instance.SetFloatValue(GameController.instance.TIME, GameController.instance.timerDialogTime);
                PlayerPrefs.DeleteKey("FirstTimes");
                CountDownTimer.gameObject.SetActive(false);
                PlayerPrefs.DeleteKey("Date");
            }
            else
                GameController.instance.SetFloatValue(GameController.instance.TIME, GameController.instance.timerDialogTime - NewTimer);

        }
    }

    /// <summary>
    /// Plays the fade-out, waits one second, returns the animator to Idle, then waits briefly
    /// before hiding the panel so that it stops covering the buttons.
    /// </summary>
    IEnumerator FadeOutPanel()
    {
        FadeInOutPanel.GetComponent<Animator>().Play("FadeOut");

        yield return CoroutineUtil.WaitForRealSecond(1);
        FadeInOutPanel.GetComponent<Animator>().Play("Idle");
        yield return CoroutineUtil.WaitForRealSecond(.1f);
        FadeInOutPanel.SetActive(false);

    }

    /// <summary>
    /// Reads OpenLevel as the number of cleared levels. For each cleared level it unlocks the
    /// button, swaps in the cleared path sprite, shows the label and sets three star images.
    /// </summary>
    IEnumerator LevelSetUp()
    {
        // Marks the next level only when some but not all levels are cleared. With 0,
        // CircleAnims[-1] would be read, and with 115 TextOfButtons[115] would be. For example,
        // OpenLevel 5 shows TextOfButtons[5] (level 6) and the circle at index 4.
        if (PlayerPrefs.GetInt("OpenLevel") != 0 && PlayerPrefs.GetInt("OpenLevel") != 115)
        {
            TextOfButtons[PlayerPrefs.GetInt("OpenLevel")].SetActive(true);
            CircleAnims[(PlayerPrefs.GetInt("OpenLevel")) - 1].gameObject.SetActive(true);

        }
        // i is the zero-based position, so the star count of this level lives under key i+1.
        for (int i = 0; i < PlayerPrefs.GetInt("OpenLevel"); i++)
        {
            if (i < lockImages.Length)
            {
                lockImages[i].gameObject.SetActive(false);
            }

            btnLevel[i].image.sprite = unLockImg;
            PathOfLevel[i].sprite = ClearedPathSprite[i];
            TextOfButtons[i].SetActive(true);
            // Star j is lit when j+1 is at most the stored count. For example, a count of 2 lights
            // stars 0 and 1 and leaves star 2 unlit.
            for (int j = 0; j < 3; j++)
            {
                Debug.Log("Index : " + PlayerPrefs.GetInt("" + (i + 1)));
                if (j + 1 <= PlayerPrefs.GetInt("" + (i + 1)))
                {
                    alListRateArray[i][j].sprite = Rate;
                }
                else
                {
                    alListRateArray[i][j].sprite = unRate;
                }
            }
        }

        // Nothing follows this wait, so it only delays the end of the coroutine.
        yield return CoroutineUtil.WaitForRealSecond(1);
    }
    void Update()
    {

        // On Android the back button arrives as KeyCode.Escape, so it also returns to the main
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MainScreen");


    }
    /// <summary>
    /// Unlike the int overload below, this one starts SlideInMainMenu, which only waits about 1.1
    /// seconds and changes nothing.
    /// </summary>
    public void SlideOutLevelMenu()
    {
        StartCoroutine(SlideInMainMenu());
    }
    public void OpenLevelMenu()
    {

    }
    IEnumerator SlideInMainMenu()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(0.1f));
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));
    }

    /// <summary>
    /// Fades the cover panel in, then stores the chosen level in "Level" and loads the scene named
    /// "DemoScene " plus the number, such as "DemoScene 7". That scene must be in the build.
    /// </summary>
    IEnumerator SlideOutLevelMenu(int levelIndex)
    {
        FadeInOutPanel.SetActive(true);
        FadeInOutPanel.GetComponent<Animator>().Play("FadeIn");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));

        Debug.Log("Level : " + levelIndex);
        PlayerPrefs.SetInt("Level", levelIndex);
        Application.LoadLevel("DemoScene " + levelIndex);
    }
    /// <summary>
    /// The button's GameObject name must be a whole number, since int.Parse throws on anything
    /// else. A level is playable when its number is at most OpenLevel+1; with OpenLevel 3, levels 1
    /// to 4 open and level 5 does nothing.
    /// </summary>
    public void LevelClicked(Button level)
    {

        MusicController.instance.PlayButtonSound();
        int currentLevel = int.Parse(level.name);
        Debug.Log("Level  : " + currentLevel);
        Debug.Log("Open Level : " + (PlayerPrefs.GetInt("OpenLevel") + 1));
        if (currentLevel <= (PlayerPrefs.GetInt("OpenLevel") + 1))
        {
            StartCoroutine(SlideOutLevelMenu(currentLevel));
        }
    }
    public void ShowIntertitialAd()
    {

        Debug.Log("Show Ad Call From Start");
        MusicController.instance.PlayButtonSound();

        // Picks the ad instance by the stored "Ad" value: 3 uses RewardFullScreenAd1, 2 uses
        // RewardFullScreenAd2, and any other value, including a missing key read as 0, uses
        // RewardFullScreenAd.
        if (!isBobmGet)
        {
            if (PlayerPrefs.GetInt("Ad") == 3)
                RewardFullScreenAd1.instance.ShowInterstitial(0);
            else if (PlayerPrefs.GetInt("Ad") == 2)
                RewardFullScreenAd2.instance.ShowInterstitial(0);
            else
                RewardFullScreenAd.instance.ShowInterstitial(0);
        }
        else
        {
            tvErrorText.text = "Wait 10 Minitus For Next Bobm";
            tvErrorText.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Only toggles the bomb panel's visibility; its contents are driven elsewhere.
    /// </summary>
    public void OpenBombPanel()
    {
        BombPanel.SetActive(true);
    }
    /// <summary>
    /// Hides the bomb panel again; the bomb count text set in Awake is not refreshed here.
    /// </summary>
    public void ClosedBombPanel()
    {
        BombPanel.SetActive(false);
    }
}
