/*
 * Tests game rules by driving controllers directly, advancing time with Host.Wait or Host.Step,
 * and reading back PlayerPrefs, animator states and which objects are active. Within a test, later
 * steps depend on state left by earlier ones, such as the stored star rating for level "1" or the
 * "Date" key that a running wait reads. The checks cover star ratings, touch blocking, the wait
 * timer, spending bombs and muting sound effects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests : GameTest
{
    [Fact]
    public void StarsFollowTheThrowsLeftAndTheBestRatingIsKept()
    {
        OpenMap();
        // Each pair is throws left and the expected stored rating; the (1, 2) case shows that a
        // lower result of 1 does not overwrite the earlier 2, while 3 then raises it.
        foreach (var (throwsLeft, kept) in new[] { (2, 2), (1, 2), (3, 3) })
        {
            Find<GameMenuController>().LevelClicked(Find("1").GetComponent<Button>());
            Host.Wait(1.2f);
            Play.totalThrow = throwsLeft;
            KnockDownBoxes();
            Assert.Equal(kept, PlayerPrefs.GetInt("1"));
            Host.Wait(1.5f);
            // Each rating star should be in the "ZoomOut" state only when enough throws remained.
            Assert.Equal(throwsLeft >= 2, State("Rate2") == "ZoomOut");
            Assert.Equal(throwsLeft >= 3, State("Rate3") == "ZoomOut");
            Play.BackToMenuScreen();
            Host.Wait(1.2f);
        }
    }

    [Fact]
    public void NoGrabWhileADialogIsOpenOrInBombMode()
    {
        OpenLevel(1);
        Vector3 catapult = Find("Catapult").transform.position;
        // With the exit dialog open, a press on the catapult must not set clickedOn.
        Play.OpenExitDialog();
        Touch(catapult, true);
        Assert.False(FreeProjectileDragging1.instance.clickedOn);
        Touch(catapult, false);
        Play.CloseExitDialog();
        // Waiting lets the dialog finish closing before bomb mode is tested.
        Host.Wait(1.1f);

        Find<BombController>().SlideInBombPanel();
        Host.Step();
        // Once the bomb is selected, a drag from the catapult must still not start a grab.
        Find("Bomb").SendMessage("OnTouched", new RaycastHit());
        Touch(catapult, true);
        Touch(catapult + new Vector3(-2, 0), true);
        Assert.False(FreeProjectileDragging1.instance.clickedOn);
        Assert.Equal(0, Plays(1));
    }

    [Fact]
    public void TheWaitEndsOnlyOnceItsTimeHasPassedSinceDate()
    {
        GameController game = GameController.instance;
        game.SetIntValue(game.CHECKRETURNLIFEDIALOGMANAGE, 1);
        Host.Step();
        // A start time 590 seconds back leaves a wait still running, and the stored remaining time
        // is expected to fall between 5 and 10.
        PlayerPrefs.SetString("Date", DateTime.Now.AddSeconds(-590).ToString("o"));
        OpenLevel(1);
        Assert.Equal(1, game.GetIntValue(game.CHECKRETURNLIFEDIALOGMANAGE));
        Assert.True(Active("BombTimer"));
        Assert.InRange(PlayerPrefs.GetFloat(game.TIME), 5, 10);
        // At 599 seconds the "Date" key remains, but at 601 it is removed, so the wait ends
        // somewhere between those two ages.
        PlayerPrefs.SetString("Date", DateTime.Now.AddSeconds(-599).ToString("o"));
        Host.Step();
        Assert.True(PlayerPrefs.HasKey("Date"));
        PlayerPrefs.SetString("Date", DateTime.Now.AddSeconds(-601).ToString("o"));
        Host.Step();
        Assert.False(PlayerPrefs.HasKey("Date"));
    }

    [Fact]
    public void ABombIsNotSpentTwiceAndTheOutOfBombsPanelStaysShutWhileAWaitRuns()
    {
        OpenLevel(1);
        Find<BombController>().SlideInBombPanel();
        // Sliding the panel in twice must leave the count at one, so only one bomb is spent.
        Find<BombController>().SlideInBombPanel();
        Assert.Equal(1, PlayerPrefs.GetInt("Bomb"));

        Screens.Start();
        PlayerPrefs.SetInt("Bomb", 0);
        // With no bombs and a wait running, the out-of-bombs panel stays hidden and touch stays
        // enabled.
        GameController.instance.SetIntValue(GameController.instance.CHECKRETURNLIFEDIALOGMANAGE, 1);
        OpenLevel(1);
        Find<BombController>().SlideInBombPanel();
        Assert.False(Active("OutOfBombsPanel"));
        Assert.True(Play.isTouchEnable);
    }

    [Fact]
    public void SoundEffectsAreSilentWithIsSoundOn0()
    {
        Host.Step();
        MusicController music = MusicController.instance;
        Action[] effects = { music.PlayButtonSound, music.PlayBallDrawMusic, music.PlayBallThowMusic, music.PlayBallImpactToTargetMusic,
            music.PlayBonusSound, music.PlayBombSound, music.PlayLevelCompletedMusic, music.PlayLevelLoseMusic };
        Find<MainMenuController>().GameSoundOnOff();
        // Play counts for the eight effects are recorded after the first toggle; calling every
        // effect must leave them unchanged.
        int[] before = Enumerable.Range(1, 8).Select(Plays).ToArray();
        foreach (Action effect in effects) effect();
        Assert.Equal(before, Enumerable.Range(1, 8).Select(Plays));
        Find<MainMenuController>().GameSoundOnOff();
        foreach (Action effect in effects) effect();
        // After the second toggle, each effect's count must rise by exactly one.
        Assert.All(Enumerable.Range(1, 8), i => Assert.Equal(before[i - 1] + 1, Plays(i)));
    }
}
