// The start: plays the engine's part. It loads the first screen and plays one short session as a
// user would, printing what the game shows. The game's own log lines come out as they happen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Screens.Start();
        Host.Wait(4);
        Show("Title shown: " + Host.Find("AppText").activeSelf + ", music playing: " + Host.Find("MusicController").GetComponent<AudioSource>().isPlaying);

        Host.Find<MainMenuController>().OpenLevelMenu();
        Host.Wait(2);
        Show("Screen: " + Application.loadedLevelName + ", " + Host.Find("RemainingAd").GetComponent<Text>().text);

        Host.Find<GameMenuController>().LevelClicked(Host.Find("1").GetComponent<Button>());
        Host.Wait(1.5f);
        Show("Screen: " + Application.loadedLevelName);

        // Press on the ball, pull it back and down, and let go.
        GameObject ball = Host.Find("Ball");
        Vector3 start = ball.transform.position;
        Vector3 pointer = Screens.ToScreen(start);
        for (int i = 0; i <= 10; i++)
        {
            pointer = Screens.ToScreen(start + new Vector3(-0.25f * i, -0.15f * i));
            Host.Pointer(pointer, true);
            Host.Step();
        }
        Host.Pointer(pointer, false);
        Host.Step();
        Show("Ball let go at " + ball.transform.position + ", throws left: " + Host.Find<GamePlayScript1>().totalThrow);

        // As physics would: the ball speeds off the spring, then slows, so the game lets go of it.
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(14, 6);
        Host.Step();
        body.velocity = new Vector2(13, 5);
        Host.Step();
        Show("Spring let go: " + (ball.GetComponent<SpringJoint2D>() == null));
        ball.transform.position = new Vector3(4.5f, -3.5f);
        Host.Wait(0.5f);
        Show("Path dots: " + GameObject.FindGameObjectsWithTag("Point").Length);

        GameObject lower = Host.Find("Box1"), upper = Host.Find("Box2");
        Host.Collide(ball, lower, new Vector2(1, 0));
        Host.Step();
        Host.Collide(lower, Host.Find("BottomWall"), new Vector2(0, -1));
        Host.Step();
        Host.Collide(upper, lower, new Vector2(0, -1));
        Show("Boxes hit; lower box dead: " + lower.GetComponent<BoxScript>().IsDeathBox() + ", upper box dead: " + upper.GetComponent<BoxScript>().IsDeathBox());

        Host.Wait(3);
        Show(Host.Find("ResultText").GetComponent<Text>().text);
        Show("OpenLevel: " + PlayerPrefs.GetInt("OpenLevel") + ", stars for level 1: " + PlayerPrefs.GetInt("1"));
    }

    static void Show(string line) => Console.WriteLine("> " + line);
}
