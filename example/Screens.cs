// The engine's part: a builder for each screen the scripts load. Each makes the screen's objects
// from the game's own classes and fills their serialized fields, as a scene file would. Art is a
// blank placeholder (a named Sprite); prefabs are assets.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder here is registered with Host under a screen name the game loads, and it builds that
/// screen from scratch. Most serialized fields are filled by name through Set, so each string must
/// match a field of the game class it is passed with.
/// </summary>
public static class Screens
{
    // A fresh world with every screen registered, on the first screen.
    public static void Start()
    {
        Host.Reset();
        Host.AddScreen("MainScreen", MainScreen);
        Host.AddScreen("MainScreen 2", LevelMap);
        // The information screen gets only a camera. Every builder makes one tagged MainCamera, so
        // Camera.main finds it on each screen.
        Host.AddScreen("information", () => MainCamera());
        // All 115 level names share the one Level builder, which matches the 115 buttons that
        // LevelMap lays out.
        for (int n = 1; n <= 115; n++) Host.AddScreen("DemoScene " + n, Level);
        Host.Load("MainScreen");
    }

    // Where a world point shows on the screen, through the main camera.
    public static Vector3 ToScreen(Vector3 world)
    {
        Camera cam = Camera.main;
        // This is the inverse of the stub camera's ScreenToWorldPoint, and unit is world units per
        // pixel. With orthographicSize 5 and a 1000-pixel-high screen, unit is 0.01, so a point
        // one unit right of the camera lands 100 pixels right of the screen centre. The z of the
        // result is always 0.
        float unit = cam.orthographicSize * 2 / UnityEngine.Screen.height;
        return new Vector3(UnityEngine.Screen.width / 2f + (world.x - cam.transform.position.x) / unit, UnityEngine.Screen.height / 2f + (world.y - cam.transform.position.y) / unit);
    }

    /// <summary>
    /// Builds the title screen: music, the persistent singletons, the menu and the intro animation.
    /// </summary>
    public static void MainScreen()
    {
        MainCamera();
        GameObject music = Make("MusicController");
        music.AddComponent<MusicController>();
        // Background, draw, release, impact, level complete, button, bonus, bomb, lose.
        for (int i = 0; i < 9; i++) music.AddComponent<AudioSource>();
        // Of these, each class whose code is shown destroys a second copy in Awake and keeps the
        // first across loads. Building this screen again therefore leaves the first instances in
        // charge.
        Add<GameController>("GameController");
        Add<RewardFullScreenAd>("RewardFullScreenAd");
        Add<RewardFullScreenAd1>("RewardFullScreenAd1");
        Add<RewardFullScreenAd2>("RewardFullScreenAd2");
        Add<InterstitialAdForLevelScript>("InterstitialAdForLevelScript");
        Add<InterstitialAdForNextLevel>("InterstitialAdForNextLevel");
        Add<ShowToast>("ShowToast");

        MainMenuController menu = Add<MainMenuController>("MainMenu");
        Set(menu, "fadeInPanel", Anim("FadeInPanel", false).gameObject);
        Set(menu, "MoreGamePanel", Make("MoreGamePanel", false));
        Set(menu, "exitPanelAnim", Anim("ExitPanel"));
        Set(menu, "btnNo", Anim("NoButton"));
        Set(menu, "btnYes", Anim("YesButton"));
        Set(menu, "musicOnOff", UIButton("MusicButton"));
        Set(menu, "soundOnOff", UIButton("SoundButton"));
        // Sprites keeps argument order, so index 0 is the on sprite and index 1 the off one.
        Set(menu, "musicButtonSprite", Sprites("MusicOn", "MusicOff"));
        Set(menu, "soundButtonSprite", Sprites("SoundOn", "SoundOff"));

        ExtraItemController intro = Add<ExtraItemController>("Intro");
        intro.gameObject.AddComponent<AudioSource>();
        Set(intro, "BallOne", Anim("BallOne").gameObject);
        intro.GreenParticles = Particles("GreenParticles");
        intro.YellowParticles = Particles("YellowParticles");
        intro.ParticleAnim = Particles("TitleParticles");
        intro.YellowBird = Anim("YellowBird").gameObject;
        intro.GreenBird = Anim("GreenBird").gameObject;
        // Starts inactive. Program reads its activeSelf after four seconds to report whether the
        // title is shown.
        intro.AppText = Make("AppText", false);
        // Each name here is both the object's name and the field it fills.
        foreach (string field in new[] { "PlayButtonAnim", "BgSoundAnim", "SoundAnim", "ShareAnim", "MoreGameAnim", "GiftButtonAnim", "infoButton", "BombAnim" })
            Set(intro, field, Anim(field));
        Set(intro, "GameEnablePanel", Anim("BombPanel").gameObject);
    }

    /// <summary>
    /// Builds the level map with one button, lock, path and three stars per level.
    /// </summary>
    public static void LevelMap()
    {
        Camera cam = MainCamera();
        GameMenuController map = Add<GameMenuController>("LevelMenu");
        GameObject holder = Make("LevelHolder");
        // Slot i of each array belongs to level i + 1. For example, button 0 is named "1", which
        // is the button Program clicks.
        Image[] locks = new Image[115], paths = new Image[115];
        Button[] buttons = new Button[115];
        GameObject[] texts = new GameObject[115];
        // The circle of the next playable level: level 1 is always playable, so levels 2 to 115.
        Animator[] circles = new Animator[114];
        Sprite[] clearedPaths = new Sprite[115];
        for (int i = 0; i < 115; i++)
        {
            string n = "" + (i + 1);
            buttons[i] = UIButton(n, holder);
            // The lock, text, circle and stars are children of their button, while the paths hang
            // from the holder.
            locks[i] = Add<Image>("Lock " + n, true, buttons[i].gameObject);
            paths[i] = Add<Image>("Path " + n, true, holder);
            clearedPaths[i] = new Sprite("ClearedPath " + n);
            texts[i] = Make("Text " + n, false, buttons[i].gameObject);
            // Level 1 has no circle, so level n's circle goes to slot n - 2. Level 2 fills slot 0,
            // and level 115 fills slot 113, the last of 114.
            if (i > 0) circles[i - 1] = Anim("Circle " + n, false, buttons[i].gameObject);
            // Fills one field per level, level1 to level115, each with that level's three star
            // images.
            Set(map, "level" + n, Enumerable.Range(1, 3).Select(s => Add<Image>("Star " + n + "." + s, true, buttons[i].gameObject)).ToArray());
        }
        Set(map, "lockImages", locks);
        Set(map, "cam", cam);
        Set(map, "btnLevel", buttons);
        Set(map, "FadeInOutPanel", Anim("FadeInOutPanel").gameObject);
        Set(map, "unLockImg", new Sprite("UnlockedLevel"));
        Set(map, "Rate", new Sprite("FilledStar"));
        Set(map, "unRate", new Sprite("EmptyStar"));
        Set(map, "ClearedPathSprite", clearedPaths);
        Set(map, "TextOfButtons", texts);
        Set(map, "PathOfLevel", paths);
        Set(map, "CircleAnims", circles);
        Set(map, "levelHolderPanel", holder);
        // These fields are assigned directly rather than through Set.
        map.tvRemainingAd = Label("RemainingAd");
        map.tvErrorText = Label("ErrorText", false);
        map.tvBombCounter = Label("BombCounter");
        map.BombPanel = Make("BombPanel", false);
        map.CountDownTimer = Make("CountDownTimer", false);
    }

    // One layout serves every level: a catapult with seven balls, two stacked boxes, the walls, a
    // life pickup, a moving barrier and a bomb.
    public static void Level()
    {
        MainCamera();
        Add<TouchController>("TouchController");
        Add<FPSDisplay>("FPSDisplay");

        GamePlayScript1 play = Add<GamePlayScript1>("GamePlay");
        // Seven ball icons, one for each regular ball made below.
        Set(play, "TotalBall", Enumerable.Range(0, 7).Select(i => Add<Image>("BallIcon " + i)).ToArray());
        Set(play, "RefreshButton", new Sprite("Refresh"));
        Set(play, "Pausepanel", Anim("ResultPanel", false).gameObject);
        Set(play, "PanelText", Label("PanelText"));
        Set(play, "ResultText", Label("ResultText"));
        Set(play, "btnNextOrRestart", UIButton("NextButton", null, 2, -2));
        Set(play, "btnRefresh", UIButton("RefreshButton", null, -2, -2));
        foreach (string field in new[] { "Rate1", "Rate2", "Rate3", "btnNextAnim", "btnRestartAnim", "btnMenuAnim", "btnVideo", "ExitAnim" })
            Set(play, field, Anim(field));
        // The same background object goes to the bomb controller below.
        GameObject background = Anim("BgPanel", false).gameObject;
        Set(play, "BgPanel", background);
        Set(play, "RatePanel", Make("RatePanel"));
        Set(play, "OopsPanel", Make("OopsPanel", false));
        Set(play, "ExtraBallText", Label("ExtraBallText", false));
        Set(play, "soundButtonSprite", Sprites("SoundOn", "SoundOff"));
        Set(play, "soundOnOff", UIButton("SoundButton"));

        // The catapult and all balls sit at (-6, -1.5), the spot that TouchArea covers.
        Rigidbody2D catapult = Add<Rigidbody2D>("Catapult", true, null, -6, -1.5f);
        LineRenderer front = Add<LineRenderer>("BandFront", true, null, -6.2f, -1.8f);
        LineRenderer back = Add<LineRenderer>("BandBack", true, null, -5.8f, -1.8f);
        GameObject dot = Host.Prefab("PathDot", "Point");
        GameObject extra = null, next = null;
        // Counting down means each ball's follower already exists when the ball is made. Ball 7,
        // the extra ball, is made first and gets null for both links. Ball 6, the last regular
        // ball, also gets no next ball, because next is still null. Ball 5 gets 6, and so on down
        // to ball 0, named Ball, which gets 1. Every regular ball gets ball 7 as ExtraBall.
        for (int i = 7; i >= 0; i--)
        {
            // Only ball 0, named Ball, starts active; the others wait inactive on the catapult.
            GameObject ball = Make(i == 7 ? "ExtraBall" : i == 0 ? "Ball" : "" + i, i == 0, null, -6, -1.5f, "Bomb");
            ball.AddComponent<SpringJoint2D>().connectedBody = catapult;
            // Each ball starts kinematic on a spring to the catapult. Program later checks that
            // the spring is gone after release.
            ball.AddComponent<Rigidbody2D>().isKinematic = true;
            ball.AddComponent<CircleCollider2D>().radius = 0.25f;
            FreeProjectileDragging1 projectile = ball.AddComponent<FreeProjectileDragging1>();
            projectile.catapultLineFront = front;
            projectile.catapultLineBack = back;
            Set(projectile, "point", dot);
            Set(projectile, "nextBall", i == 7 ? null : next);
            Set(projectile, "ExtraBall", extra);
            if (i == 7) extra = ball;
            else next = ball;
        }
        // Physics.Raycast in the stubs only tests BoxColliders, and the balls carry 2D circle
        // colliders, so this 4 by 4 box around the catapult is what a press hits. It spans x -8 to
        // -4 and y -3.5 to 0.5, which holds the ball's start.
        BoxCollider touchArea = Add<BoxCollider>("TouchArea", true, null, -6, -1.5f);
        touchArea.size = new Vector3(4, 4, 1);
        touchArea.gameObject.AddComponent<FreeTouchableObject1>();

        GameObject boxParticles = Particles("BoxParticles");
        for (int i = 1; i <= 2; i++)
        {
            // Box1 at y -3.5 is the lower box and Box2 at y -2.5 the upper one. Both sit at x 5
            // and share one particle prefab.
            GameObject box = Make("Box" + i, true, null, 5, -4.5f + i, "Target");
            box.AddComponent<Animator>();
            box.AddComponent<BoxScript>().FatherParticles = boxParticles;
        }
        // Walls are tagged with their own names.
        Make("BottomWall", true, null, 0, -5, "BottomWall");
        Make("TopWall", true, null, 0, 5, "TopWall");
        Make("LeftWall", true, null, -9, 0, "LeftWall");
        Add<LifeScript>("Life", true, null, 0, 2).StarParticles = Particles("StarParticles");
        // The barrier stays at x 2 and moves between y -2 and 2 at speed 1.
        MoveBetweenTwoPoint barrier = Add<MoveBetweenTwoPoint>("Barrier", true, null, 2, 0, "Barrier");
        barrier.speed = 1;
        barrier.XPoint = 2;
        barrier.YMinPoint = -2;
        barrier.YMaxPoint = 2;

        // The bomb starts inactive. Its BoxCollider lets a raycast find it once it is shown, and
        // its touch script holds the explosion object made next at the same spot.
        GameObject bomb = Make("Bomb", false, null, -3, -3.5f);
        bomb.AddComponent<BoxCollider>();
        GameObject blast = Make("BombExplosion", false, null, -3, -3.5f);
        ExplosionScript explosion = blast.AddComponent<ExplosionScript>();
        // The explosion is a prefab asset with its own particles, handed to ExplosionScript.
        GameObject explosionPrefab = Host.Prefab("Explosion");
        explosionPrefab.AddComponent<DestroyExplosionScript>().ExplosionParticles = Particles("ExplosionParticles");
        Set(explosion, "Explosion", explosionPrefab);
        Set(explosion, "DisableBomb", bomb);
        bomb.AddComponent<BombTouchScript>().ExplosionObj = blast;

        BombController bombs = Add<BombController>("BombController");
        Button bombButton = UIButton("BombButton");
        Label("BombCount", true, bombButton.gameObject);
        Set(bombs, "GameEnablePanel", Anim("OutOfBombsPanel", false).gameObject);
        Set(bombs, "btnBomb", bombButton);
        Set(bombs, "Bomb", bomb);
        Set(bombs, "BombChild", blast);
        Set(bombs, "BgPanel", background);
        Set(bombs, "BombAnim", Anim("BombIcon"));
        Set(bombs, "textOops", Label("OopsText"));
        Set(bombs, "textRewared", Label("RewardText"));
        bombs.tvRemainingAd = Label("BombRemainingAd");
        bombs.tvErrorText = Label("BombErrorText", false);
        bombs.CountDownTimer = Make("BombTimer", false);
    }

    /// <summary>
    /// Placed at z -10, so rays from ScreenPointToRay start behind the objects at z 0 and point
    /// toward them.
    /// </summary>
    static Camera MainCamera()
    {
        Camera cam = Add<Camera>("Main Camera", true, null, 0, 0, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>
    /// Objects lie at z 0, the plane that TouchArea and the bomb collider span.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The object is made in its final active state before the component is added.
    /// </summary>
    static T Add<T>(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new() =>
        Make(name, active, parent, x, y, tag).AddComponent<T>();

    static Animator Anim(string name, bool active = true, GameObject parent = null) => Add<Animator>(name, active, parent);

    static Text Label(string name, bool active = true, GameObject parent = null) => Add<Text>(name, active, parent);

    /// <summary>
    /// Adding RectTransform replaces the plain Transform and keeps its position and parent. The
    /// Image is added before the Button, whose image property looks it up.
    /// </summary>
    static Button UIButton(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject o = Make(name, true, parent, x, y);
        o.AddComponent<RectTransform>();
        o.AddComponent<Image>();
        return o.AddComponent<Button>();
    }

    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

    /// <summary>
    /// Each call makes a new prefab asset carrying a ParticleSystem.
    /// </summary>
    static GameObject Particles(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    /// <summary>
    /// Looks the field up on the script's runtime type, public or not. A misspelt name makes
    /// GetField return null, and SetValue then throws. A value of the wrong type makes SetValue
    /// throw ArgumentException, and a private field declared in a base class is not found.
    /// </summary>
    static void Set(Component script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
