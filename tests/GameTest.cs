using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state and the scripts' instances are one per process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world on "MainScreen", built by the start's own builders, and gets
// where its job is by the calls a user's taps, drags and keys and the engine's physics would make.
public abstract class GameTest
{
    protected GameTest() => Screens.Start();

    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Find<T>() => Host.Find<T>();
    protected static bool Active(string name) => Find(name).activeSelf;
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    protected static string State(string name) => Find(name).GetComponent<Animator>().state;
    protected static GamePlayScript1 Play => Find<GamePlayScript1>();
    protected static GameObject Ball => FreeProjectileDragging1.instance.gameObject;
    protected static object LastAd => InterstitialAd.shownFor.LastOrDefault();

    // How often a sound of the music controller played: 0 background, 1 draw, 2 release,
    // 3 impact, 4 level complete, 5 button, 6 bonus, 7 bomb, 8 lose.
    protected static int Plays(int source) => Find("MusicController").GetComponents<AudioSource>()[source].plays;

    protected static void OpenMap()
    {
        Find<MainMenuController>().OpenLevelMenu();
        Host.Wait(2);
    }

    protected static void OpenLevel(int n)
    {
        OpenMap();
        Find<GameMenuController>().LevelClicked(Find("" + n).GetComponent<Button>());
        Host.Wait(1.2f);
    }

    protected static void Touch(Vector3 world, bool down)
    {
        Host.Pointer(Screens.ToScreen(world), down);
        Host.Step();
    }

    // Presses on the catapult, pulls the ball to the point given and lets go.
    protected static void Throw(float x = -8, float y = -2.5f)
    {
        Touch(Find("Catapult").transform.position, true);
        Touch(new Vector3(x, y), true);
        Touch(new Vector3(x, y), false);
    }

    // The ball hits the ground; the next ball is handed over 3 s later.
    protected static void Land(GameObject ball, float wait = 3.1f)
    {
        Host.Collide(ball, Find("BottomWall"), new Vector2(0, -1));
        Host.Wait(wait);
    }

    // The lower box falls to the bottom wall and the upper one lands on it.
    protected static void KnockDownBoxes()
    {
        Host.Collide(Find("Box1"), Find("BottomWall"), new Vector2(0, -1));
        Host.Collide(Find("Box2"), Find("Box1"), new Vector2(0, -1));
        Host.Step();
    }
}
