using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each job of the game, J1 to J26.
public class JobTests : GameTest
{
    [Fact]
    public void J1_FirstLaunchWritesTheDefaultsOnce()
    {
        Assert.Equal(new[] { 3, 2, 0, 1, 1, 0, 0 }, new[] { "Ad", "Bomb", "OpenLevel", "IsMusicOn", "IsSoundOn", "1", "115" }.Select(PlayerPrefs.GetInt));
        Assert.True(PlayerPrefs.HasKey("115"));
        PlayerPrefs.SetInt("Bomb", 5);
        Application.LoadLevel("MainScreen");
        Host.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("Bomb"));
    }

    [Fact]
    public void J2_TitleIntro()
    {
        Host.Wait(0.45f);
        Assert.False(Active("AppText"));
        Host.Wait(0.3f);
        Assert.True(Active("AppText"));
        Assert.True(Find("Intro").GetComponent<AudioSource>().isPlaying);
        Host.Wait(3);
        Assert.Equal(("ZoomOut", "BtnZoomOut"), (State("PlayButtonAnim"), State("infoButton")));
        Assert.True(Find("MusicController").GetComponent<AudioSource>().isPlaying);
        Host.Wait(5.4f);
        Assert.Equal((1, "Idle"), (Plays(3), State("BallOne")));
        Host.Wait(9);
        Assert.Equal(2, Plays(3));
    }

    [Fact]
    public void J3_MusicToggle()
    {
        Host.Wait(4);
        AudioSource music = Find("MusicController").GetComponent<AudioSource>();
        Find<MainMenuController>().SoundOnOff();
        Assert.Equal((0, "MusicOff", false), (PlayerPrefs.GetInt("IsMusicOn"), Sprite("MusicButton"), music.isPlaying));
        Find<MainMenuController>().SoundOnOff();
        Assert.Equal((1, "MusicOn", true), (PlayerPrefs.GetInt("IsMusicOn"), Sprite("MusicButton"), music.isPlaying));
    }

    [Fact]
    public void J4_SoundEffectsToggle()
    {
        Host.Step();
        Find<MainMenuController>().GameSoundOnOff();
        Assert.Equal((0, "SoundOff"), (PlayerPrefs.GetInt("IsSoundOn"), Sprite("SoundButton")));
        int clicks = Plays(5);
        Find<MainMenuController>().SoundOnOff();
        Assert.Equal(clicks, Plays(5));
        OpenLevel(1);
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Play.GameSoundOnOff();
        Assert.Equal((1, "SoundOn"), (PlayerPrefs.GetInt("IsSoundOn"), Sprite("SoundButton")));
    }

    [Fact]
    public void J5_ExitDialog()
    {
        Host.Step();
        MainMenuController menu = Find<MainMenuController>();
        menu.OpenLink();
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.False(Active("MoreGamePanel"));
        Assert.Null(State("ExitPanel"));
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal(("SlideIn", "FadeIn"), (State("ExitPanel"), State("FadeInPanel")));
        menu.DoNotExitFromGame();
        Assert.Equal("SlideOut", State("ExitPanel"));
        Assert.StartsWith("market://details?id=", Host.openedUrl);
        Host.Wait(1.1f);
        Assert.False(Active("FadeInPanel"));
        menu.ExitFromGame();
        Assert.True(Host.quit);
    }

    [Fact]
    public void J6_MoreGames()
    {
        MainMenuController menu = Find<MainMenuController>();
        menu.OpenLink();
        Assert.True(Active("MoreGamePanel"));
        menu.BackFromMoreGames();
        Assert.False(Active("MoreGamePanel"));
        menu.IconLink("market://details?id=another.game");
        Assert.Equal("market://details?id=another.game", Host.openedUrl);
    }

    [Fact]
    public void J7_Share()
    {
        Find<MainMenuController>().ShareGameAnimation();
        var (method, args) = Assert.Single(AndroidJavaClass.currentActivity.calls);
        Assert.Equal("startActivity", method);
        AndroidJavaObject intent = (AndroidJavaObject)args[0];
        Assert.Equal("android.content.Intent", intent.className);
        Assert.Equal(new[] { "setAction", "setType", "putExtra" }, intent.calls.Select(c => c.method));
        Assert.Equal(new object[] { "android.intent.action.SEND", "text/plain", "android.intent.extra.TEXT" }, intent.calls.Select(c => c.args[0]));
        Assert.Contains("market://details?id=", (string)intent.calls[2].args[1]);
    }

    [Fact]
    public void J8_LeaveTheMainScreen()
    {
        Host.Wait(4);
        Find<MainMenuController>().OpenLevelMenu();
        Assert.Same(InterstitialAdForLevelScript.instance, LastAd);
        Assert.Equal("FadeIn", State("FadeInPanel"));
        Host.Wait(0.6f);
        Assert.Equal("MainScreen 2", Application.loadedLevelName);
        Assert.False(Find("MusicController").GetComponent<AudioSource>().isPlaying);
        Screens.Start();
        Host.Step();
        Find<MainMenuController>().StartGame();
        Host.Step();
        Assert.Equal("DemoScene 26", Application.loadedLevelName);
        Screens.Start();
        Host.Step();
        Find<MainMenuController>().LoadInforScence();
        Host.Step();
        Assert.Equal("information", Application.loadedLevelName);
    }

    [Fact]
    public void J9_MainScreenBombPanel()
    {
        Host.Step();
        ExtraItemController intro = Find<ExtraItemController>();
        intro.SlideInBombPanel();
        Assert.Same(InterstitialAdForLevelScript.instance, LastAd);
        intro.BombDisable();
        Assert.Equal("SlideOut", State("BombPanel"));
        Assert.True(Active("BombPanel"));
        Host.Wait(1.1f);
        Assert.False(Active("BombPanel"));
    }

    [Fact]
    public void J10_LevelMapShowsProgress()
    {
        PlayerPrefs.SetInt("OpenLevel", 3);
        PlayerPrefs.SetInt("1", 3);
        PlayerPrefs.SetInt("2", 1);
        OpenMap();
        foreach (string n in new[] { "1", "2", "3" })
        {
            Assert.Equal(("UnlockedLevel", "ClearedPath " + n), (Sprite(n), Sprite("Path " + n)));
            Assert.False(Active("Lock " + n));
            Assert.True(Active("Text " + n));
        }
        Assert.Null(Sprite("4"));
        Assert.True(Active("Lock 4") && Active("Text 4") && Active("Circle 4"));
        Assert.False(Active("Text 5") || Active("Circle 3"));
        string[] stars = { "FilledStar", "FilledStar", "FilledStar", "FilledStar", "EmptyStar", "EmptyStar", "EmptyStar", "EmptyStar", "EmptyStar" };
        Assert.Equal(stars, from n in new[] { 1, 2, 3 } from s in new[] { 1, 2, 3 } select Sprite($"Star {n}.{s}"));
        Assert.False(Active("FadeInOutPanel"));
    }

    [Fact]
    public void J11_PickALevel()
    {
        PlayerPrefs.SetInt("OpenLevel", 2);
        OpenMap();
        GameMenuController map = Find<GameMenuController>();
        map.LevelClicked(Find("4").GetComponent<Button>());
        Host.Wait(1.2f);
        Assert.Equal("MainScreen 2", Application.loadedLevelName);
        map.LevelClicked(Find("3").GetComponent<Button>());
        Assert.Equal("FadeIn", State("FadeInOutPanel"));
        Host.Wait(1.2f);
        Assert.Equal(("DemoScene 3", 3), (Application.loadedLevelName, PlayerPrefs.GetInt("Level")));
        Screens.Start();
        OpenMap();
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal("MainScreen", Application.loadedLevelName);
    }

    [Fact]
    public void J12_LevelMapBombPanel()
    {
        OpenMap();
        Find<GameMenuController>().OpenBombPanel();
        Assert.True(Active("BombPanel"));
        Assert.Equal("2", Text("BombCounter"));
        Find<GameMenuController>().ClosedBombPanel();
        Assert.False(Active("BombPanel"));
    }

    [Fact]
    public void J13_ABombForAds()
    {
        OpenMap();
        GameMenuController map = Find<GameMenuController>();
        map.ShowIntertitialAd();
        Assert.Same(RewardFullScreenAd1.instance, LastAd);
        Assert.Equal("Remaining Ad to Show : 2", Text("RemainingAd"));
        map.ShowIntertitialAd();
        Assert.Same(RewardFullScreenAd2.instance, LastAd);
        map.ShowIntertitialAd();
        Assert.Same(RewardFullScreenAd.instance, LastAd);
        Assert.Equal(("Congratulations, you get 1 Bomb", "3", 3, 3), (Text("RemainingAd"), Text("BombCounter"), PlayerPrefs.GetInt("Ad"), PlayerPrefs.GetInt("Bomb")));
        Assert.True(Active("CountDownTimer"));
        Assert.Equal(1, GameController.instance.GetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE));
        int shown = InterstitialAd.shownFor.Count;
        map.ShowIntertitialAd();
        Assert.Equal(shown, InterstitialAd.shownFor.Count);
        Assert.True(Active("ErrorText"));
        Assert.Equal("Wait 10 Minitus For Next Bobm", Text("ErrorText"));

        map.LevelClicked(Find("1").GetComponent<Button>());
        Host.Wait(1.2f);
        BombController bombs = Find<BombController>();
        bombs.ShowVideo();
        Assert.Equal("Remaining Ad to Show : 2", Text("BombRemainingAd"));
        bombs.ShowVideo();
        bombs.ShowVideo();
        Assert.Equal(("Congratulations, you get 1 Bomb", "4", "4 Bomb available"), (Text("BombRemainingAd"), Text("BombCount"), Text("RewardText")));
        Assert.True(Active("BombTimer"));
        bombs.ShowVideo();
        Assert.Equal("Wait 10 Minitus For Next Bobm", Text("BombErrorText"));
    }

    [Fact]
    public void J14_BombWait()
    {
        GameController game = GameController.instance;
        game.SetIntValue(game.CHECKRETURNLIFEDIALOGMANAGE, 1);
        Host.Step();
        Assert.True(PlayerPrefs.HasKey("FirstTimes"));
        Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("Date"))).TotalSeconds, 0, 5);
        PlayerPrefs.SetString("Date", DateTime.Now.AddSeconds(-100).ToString("o"));
        OpenMap();
        Assert.True(Active("CountDownTimer"));
        Assert.InRange(PlayerPrefs.GetFloat(game.TIME), 495, 500);
        PlayerPrefs.SetString("Date", DateTime.Now.AddSeconds(-601).ToString("o"));
        Host.Step();
        Assert.Equal(0, game.GetIntValue(game.CHECKRETURNLIFEDIALOGMANAGE));
        Assert.False(PlayerPrefs.HasKey("FirstTimes") || PlayerPrefs.HasKey("Date"));
        Assert.Equal(600, PlayerPrefs.GetFloat(game.TIME));
    }

    [Fact]
    public void J15_AimAndThrow()
    {
        OpenLevel(1);
        GameObject ball = Ball;
        Vector3 catapult = Find("Catapult").transform.position;
        Touch(catapult, true);
        Touch(catapult + new Vector3(-5, 0), true);
        Touch(catapult + new Vector3(-6, 0), true);
        Assert.Equal(1, Plays(1));
        Assert.Equal(catapult.x - 3, ball.transform.position.x, 3);
        foreach (string band in new[] { "BandFront", "BandBack" })
            Assert.Equal(0.25f, (Find(band).GetComponent<LineRenderer>().positions[1] - ball.transform.position).magnitude, 1);
        Touch(catapult + new Vector3(-6, 0), false);
        Assert.Equal((1, 6), (Plays(2), Play.totalThrow));
        Host.Wait(0.26f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Point").Length, 4, 6);
    }

    [Fact]
    public void J16_BallLands()
    {
        OpenLevel(1);
        GameObject first = Ball;
        Throw();
        Host.Wait(0.2f);
        Host.Collide(first, Find("Box1"), new Vector2(1, 0));
        int dots = GameObject.FindGameObjectsWithTag("Point").Length;
        Host.Wait(2.8f);
        Assert.Equal(dots, GameObject.FindGameObjectsWithTag("Point").Length);
        Assert.False(Active("1"));
        Host.Wait(0.3f);
        Assert.True(Active("1") && first == null);
        Assert.False(Active("BallIcon 1"));

        GameObject second = Ball;
        Throw();
        Host.Step();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Point"));
        Rigidbody2D body = second.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(5, 0);
        Host.Step();
        Host.Collide(second, Find("Barrier"), new Vector2(-1, 0));
        Assert.Equal(5, body.velocity.x);
        Host.Collide(second, Find("Box2"), new Vector2(-1, 0));
        Assert.True(body.velocity.x < 0);
        Host.Collide(second, Find("TopWall"), new Vector2(0, -1));
        Assert.Equal(0, body.velocity.sqrMagnitude);
    }

    [Fact]
    public void J17_TargetsFall()
    {
        OpenLevel(1);
        GameObject lower = Find("Box1"), upper = Find("Box2");
        Host.Collide(Ball, lower, new Vector2(1, 0));
        Assert.Equal(1, Plays(3));
        Assert.NotNull(Find("BoxParticles(Clone)"));
        Host.Collide(upper, lower, new Vector2(0, -1));
        Assert.False(lower.GetComponent<BoxScript>().IsDeathBox() || upper.GetComponent<BoxScript>().IsDeathBox());
        lower.GetComponent<BoxScript>().isHide = true;
        Host.Collide(lower, Find("BottomWall"), new Vector2(0, -1));
        Assert.True(lower.GetComponent<BoxScript>().IsDeathBox());
        Assert.Equal("Idle", lower.GetComponent<Animator>().state);
        Assert.False(lower.activeSelf);
        Host.Collide(upper, lower, new Vector2(0, -1));
        Assert.True(upper.GetComponent<BoxScript>().IsDeathBox());
    }

    [Fact]
    public void J18_LevelComplete()
    {
        OpenLevel(1);
        Throw();
        KnockDownBoxes();
        Assert.Equal("Level  1  Completed", Text("ResultText"));
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("OpenLevel"), PlayerPrefs.GetInt("1")));
        Assert.Equal("SlideIn", State("ResultPanel"));
        Assert.False(Find("NextButton").GetComponent<Button>().interactable);
        Host.Wait(1.4f);
        Assert.Equal("ZoomOut", State("Rate3"));
        Assert.DoesNotContain(InterstitialAdForNextLevel.instance, InterstitialAd.shownFor);
        Host.Wait(1.1f);
        Assert.True(Find("NextButton").GetComponent<Button>().interactable);
        Assert.Same(InterstitialAdForNextLevel.instance, LastAd);
        Assert.Contains("NextFadeIn", Find("btnNextAnim").GetComponent<Animator>().played);
        Assert.Equal(1, Plays(4));

        Screens.Start();
        PlayerPrefs.SetInt("OpenLevel", 114);
        OpenLevel(115);
        KnockDownBoxes();
        Assert.Equal("All Level Completed", Text("ResultText"));
        Assert.False(Active("NextButton"));
    }

    [Fact]
    public void J19_LevelFailed()
    {
        OpenLevel(1);
        for (int i = 0; i < 7; i++)
        {
            GameObject ball = Ball;
            Throw();
            Land(ball);
        }
        Host.Wait(2.1f);
        Assert.Equal(("Try again", "2 Bomb available"), (Text("PanelText"), Text("ResultText")));
        Assert.False(Active("NextButton"));
        Assert.Equal(Find("NextButton").transform.position.x, Find("RefreshButton").transform.position.x);
        Assert.Equal(1, Plays(8));
        Assert.True(Active("OopsPanel") && !Active("RatePanel"));
        Host.Wait(1.1f);
        Assert.Same(InterstitialAdForNextLevel.instance, LastAd);
        Assert.Contains("NextFadeIn", Find("btnMenuAnim").GetComponent<Animator>().played);
    }

    [Fact]
    public void J20_AfterALevel()
    {
        OpenLevel(1);
        KnockDownBoxes();
        Play.NextLevel();
        Host.Step();
        Assert.Equal(("DemoScene 2", 2), (Application.loadedLevelName, PlayerPrefs.GetInt("Level")));
        Host.Step();
        Play.CloseAdAndMoveToNextLevel();
        Host.Step();
        Assert.Equal(("DemoScene 3", 3), (Application.loadedLevelName, PlayerPrefs.GetInt("Level")));
        Host.Step();
        GamePlayScript1 before = Play;
        Play.RefreshLevel();
        Assert.Same(InterstitialAdForNextLevel.instance, LastAd);
        Host.Step();
        Assert.True(before == null && Application.loadedLevelName == "DemoScene 3");
        Host.Step();
        int shown = InterstitialAd.shownFor.Count;
        KnockDownBoxes();
        Play.RefreshLevel();
        Host.Step();
        Assert.Equal(shown, InterstitialAd.shownFor.Count);
        Host.Step();
        before = Play;
        Play.RestartLevel();
        Host.Step();
        Assert.True(before == null && Application.loadedLevelName == "DemoScene 3");
        Host.Step();
        InterstitialAdForNextLevel.instance = null;
        Play.RefreshLevel();
        Assert.Equal("Ex : Object reference not set to an instance of an object.", GUIUtility.systemCopyBuffer);
        Play.BackToMenuScreen();
        Host.Step();
        Assert.Equal("MainScreen 2", Application.loadedLevelName);
    }

    [Fact]
    public void J21_PauseDialog()
    {
        OpenLevel(1);
        Play.OpenExitDialog();
        Assert.False(Play.isTouchEnable);
        Assert.Equal(("SlideIn", "FadeIn", 1f), (State("ExitAnim"), State("BgPanel"), Time.timeScale));
        Host.Wait(1.1f);
        Assert.Equal(0, Time.timeScale);
        Play.CloseExitDialog();
        Assert.True(Play.isTouchEnable);
        Assert.Equal(("SlideOut", 1f), (State("ExitAnim"), Time.timeScale));
        Host.Wait(1.1f);
        Assert.False(Active("BgPanel") || Play.isDialogOpen);
        Play.OpenExitDialog();
        Host.Wait(0.5f);
        Play.CloseExitDialog();
        Host.Wait(1.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J22_ExtraBall()
    {
        PlayerPrefs.SetInt("OpenLevel", 10);
        OpenLevel(11);
        GameObject first = Ball;
        Throw();
        Find("Life").SendMessage("OnTriggerEnter2D", first.GetComponent<CircleCollider2D>());
        Host.Step();
        Assert.Equal(1, Plays(6));
        Assert.False(Active("Life"));
        Assert.True(Active("ExtraBallText"));
        Land(first);
        Assert.True(Active("ExtraBall") && !Active("1"));
        GameObject extra = Ball;
        Throw();
        Assert.Equal(("ExtraBall", 6), (extra.name, Play.totalThrow));
        Land(extra);
        Assert.True(Active("1"));
        Assert.False(Active("ExtraBallText") || Active("BallIcon 1"));
        Throw();
        Assert.Equal(5, Play.totalThrow);
    }

    [Fact]
    public void J23_UseABomb()
    {
        OpenLevel(1);
        Find<BombController>().SlideInBombPanel();
        Assert.Equal((1, "1"), (PlayerPrefs.GetInt("Bomb"), Text("BombCount")));
        Assert.True(Active("Bomb") && Active("BombExplosion"));

        Screens.Start();
        PlayerPrefs.SetInt("Bomb", 0);
        OpenLevel(1);
        BombController bombs = Find<BombController>();
        bombs.SlideInBombPanel();
        Assert.Equal(("SlideIn", "FadeIn", "BombFadeOut"), (State("OutOfBombsPanel"), State("BgPanel"), State("BombIcon")));
        Assert.True(Active("OutOfBombsPanel"));
        Assert.False(Play.isTouchEnable);
        Host.Wait(1.1f);
        Assert.Equal("BombFadeIn", State("BombIcon"));
        bombs.BombDisable();
        Assert.True(Play.isTouchEnable);
        Host.Wait(1.1f);
        Assert.False(Active("OutOfBombsPanel"));
    }

    [Fact]
    public void J24_DragTheBomb()
    {
        OpenLevel(1);
        Find<BombController>().SlideInBombPanel();
        Host.Step();
        GameObject bomb = Find("Bomb"), blast = Find("BombExplosion");
        Vector3 home = bomb.transform.position;
        Touch(home, true);
        Assert.True(Play.isBombEnble);
        Touch(home + new Vector3(2, 1), true);
        Assert.Equal((home.x + 1, home.y + 0.5f), (bomb.transform.position.x, bomb.transform.position.y), (a, b) => Math.Abs(a.Item1 - b.Item1) + Math.Abs(a.Item2 - b.Item2) < 1e-3);
        Assert.Equal(bomb.transform.position.x, blast.transform.position.x);
        Touch(home + new Vector3(2, 1), false);
        Assert.False(Play.isBombEnble);
        Vector3 where = blast.transform.position;
        blast.SendMessage("OnTriggerEnter2D", Ball.GetComponent<CircleCollider2D>());
        Assert.Equal(where.x, Find("Explosion(Clone)").transform.position.x);
        Assert.False(bomb.activeSelf || blast.activeSelf);
        Assert.Equal(home.x, bomb.transform.position.x);
        Host.Step();
        Assert.Equal(1, Plays(7));
        Assert.NotNull(Find("ExplosionParticles(Clone)"));
        Host.Wait(0.2f);
        Assert.Null(Find("Explosion(Clone)"));
    }

    [Fact]
    public void J25_MovingBarrier()
    {
        OpenLevel(1);
        Transform barrier = Find("Barrier").transform;
        float y = barrier.position.y;
        Host.Wait(0.5f);
        Assert.Equal(y + 0.5f, barrier.position.y, 1);
        Host.Wait(2);
        Assert.Equal(2 - (y + 2.5f - 2), barrier.position.y, 1);
        Assert.Equal(2, barrier.position.x);
        Find<MoveBetweenTwoPoint>().isNotRunning = true;
        y = barrier.position.y;
        Host.Wait(0.5f);
        Assert.Equal(y, barrier.position.y);
    }

    [Fact]
    public void J26_FrameRate()
    {
        OpenLevel(1);
        Host.Wait(2);
        Assert.Equal("16.7 ms (60 fps)", GUI.text);
    }
}
