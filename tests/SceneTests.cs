/*
 * Drives the whole game through Player.Execute, one text command per line, and checks the text
 * each command returns. "wait" advances time; "click", "select", "mouse", "type" and "key" stand
 * in for input; "do" and "check" run script lines; "show" returns a description of the current
 * scene. The constructor restarts the Player from the splash with the intro unseen, so every test
 * starts from the same place. ToGame is the shared path from the splash, through the menu and the
 * four intro texts, into the Game scene. Some tests also read scene objects and singletons
 * directly for positions and counters that "show" does not print.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What each scene does, on the Player's own scenes, driven by input lines as the Player takes them.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one. IntroShown
    /// is static and would otherwise carry over from the previous test, which would send Play
    /// straight past the intro.
    /// </summary>
    public SceneTests()
    {
        Statics.IntroShown = false;
        Player.Start();
    }

    /// <summary>
    /// Executes the lines in order and joins their outputs with nothing in between, so any
    /// separator has to come from Player.Execute itself, as the "\n" after a check result shows.
    /// </summary>
    internal static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Player.Execute));
    }

    /// <summary>
    /// 1.1 seconds clear the splash, and the Play click with 1 second of fade reaches the intro.
    /// Four Next clicks step past its four texts and load the game, and the last second lets that
    /// fade finish.
    /// </summary>
    private static void ToGame()
    {
        Run("wait 1.1", "click PlayBtn", "wait 1", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "wait 1");
    }

    /// <summary>
    /// The splash still shows at 0.9 seconds and has given way to the menu by 1.1, so the switch
    /// falls between them.
    /// </summary>
    [Fact]
    public void SplashHoldsTheLogoThenLoadsMenu()
    {
        Assert.StartsWith("scene Splash\nimage Logo", Run("wait 0.9", "show"));
        Assert.StartsWith("scene Menu", Run("wait 0.2", "show"));
    }

    /// <summary>
    /// Half a second into the fade, the menu is still loaded under a 0.4 overlay with a loading
    /// label. By 0.9 seconds the intro has loaded and fades in under a 0.9 overlay, and 1.5 seconds
    /// later no overlay is drawn at all.
    /// </summary>
    [Fact]
    public void PlayFadesToTheIntroOrToTheGameOnceShownAndExitQuits()
    {
        Run("wait 1.1", "click PlayBtn", "wait 0.5");
        var fadingIn = Run("show");
        Assert.StartsWith("scene Menu", fadingIn);
        Assert.Contains("gui overlay alpha 0.4", fadingIn);
        Assert.Contains("gui label Loading...", fadingIn);

        var loaded = Run("wait 0.4", "show");
        Assert.StartsWith("scene GameIntro", loaded);
        Assert.Contains("gui overlay alpha 0.9", loaded);
        Assert.DoesNotContain("gui overlay", Run("wait 1.5", "show"));

        // Restarts from the splash so the Exit button is clicked on a fresh menu.
        Player.Start();
        Run("wait 1.1", "click ExitBtn");
        Assert.True(Application.quitRequested);
    }

    /// <summary>
    /// Each Next click advances one text and sets the background animator's bgState to that text's
    /// index from zero, so the fourth text gives 3. The characters appear only with that last text.
    /// </summary>
    [Fact]
    public void IntroStepsThroughItsTextsAndShowsTheCharactersThenLoadsTheGame()
    {
        Run("wait 1.1", "click PlayBtn", "wait 1");
        Assert.Contains("text IntroText: The lights went out", Run("show"));
        var second = Run("click NextBtn", "show");
        Assert.Contains("text IntroText: Cities went quiet", second);
        Assert.Contains("animator IntroBackground bgState=1", second);
        Assert.DoesNotContain("Bob(Clone)", Run("click NextBtn", "show"));

        var last = Run("click NextBtn", "show");
        Assert.Contains("bgState=3", last);
        Assert.Contains("image Bob(Clone)", last);
        Assert.Contains("image Joe(Clone)", last);
        Assert.StartsWith("scene Game\n", Run("click NextBtn", "wait 1", "show"));

        // IntroShown is not reset here, so once the intro has been seen, Play loads Game directly.
        Player.Start();
        Assert.StartsWith("scene Game\n", Run("wait 1.1", "click PlayBtn", "wait 1", "show"));
    }

    [Fact]
    public void LabelsAreLocalizedAndAMissingKeyIsItself()
    {
        Assert.Contains("text PlayBtn: Play\ntext OptionsBtn: Options\ntext ExitBtn: Exit", Run("wait 1.1", "show"));
        // GetLocalizedString falls back to the key itself when no translation exists.
        Assert.Equal("Nope", LocalizationManager.Instance.GetLocalizedString("Nope"));
    }

    /// <summary>
    /// The choice is stored at once, but labels already on screen keep their language; only the
    /// intro loaded afterwards shows the Polish Next label.
    /// </summary>
    [Fact]
    public void LanguageOptionTakesEffectInTheNextScene()
    {
        try
        {
            Assert.Contains("dropdown LanguageDropdown: English, Polski [English]", Run("wait 1.1", "click OptionsBtn", "show"));
            var menu = Run("select LanguageDropdown 1", "show");
            Assert.Contains("[Polski]", menu);
            Assert.Contains("text PlayBtn: Play", menu);
            Assert.Contains("text NextBtn: Dalej", Run("click PlayBtn", "wait 1", "show"));
        }
        finally
        {
            // The language choice outlives Player.Start, so it is set back to English here for the
            // tests that follow, even when an assertion above has failed.
            Player.Start();
            Run("wait 1.1", "click OptionsBtn", "select LanguageDropdown 0");
        }
    }

    /// <summary>
    /// A screen point of 961 by 540.5 has to come out as (320, 180), with 320 being half of the
    /// 640-wide canvas, so the cursor is reported in canvas units rather than screen pixels.
    /// </summary>
    [Fact]
    public void CursorFollowsTheMouseOnThe640WideCanvas()
    {
        Assert.Contains("cursor at (320, 180)", Run("wait 1.1", "mouse 961 540.5", "show"));
    }

    /// <summary>
    /// The menu backdrop survives the load into the intro but not the load into Game, and by then
    /// the roster holds three characters.
    /// </summary>
    [Fact]
    public void ObjectsAreKeptOrDestroyedPerScene()
    {
        Assert.Contains("image MenuBackdrop", Run("wait 1.1", "show"));
        Assert.Contains("image MenuBackdrop", Run("click PlayBtn", "wait 1", "show"));
        Run("click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "wait 1");
        Assert.DoesNotContain("MenuBackdrop", Run("show"));
        Assert.Equal(3, CharactersRotator.Instance.Characters.Count);
    }

    /// <summary>
    /// The x position of the scrolling background, read from its transform because "show" does not
    /// print it.
    /// </summary>
    private static float RoadX()
    {
        return Object.FindObjectOfType<MoveableBackground>().transform.position.x;
    }

    /// <summary>
    /// Travel 5000 hides the message and the character panel and moves the road left within one 640
    /// width. Once travel ends, both come back, the sun has moved from 240 to 181, 5 km are
    /// counted, and the road stays where it stopped.
    /// </summary>
    [Fact]
    public void TravelHidesScrollsLoopsPassesTimeAndComesBack()
    {
        ToGame();
        Assert.Contains("image Sun at (240,", Run("show"));
        Assert.Equal("False\n", Run("check Distance 5"));
        var travelling = Run("do Travel 5000", "wait 2", "show");
        Assert.DoesNotContain("text Message", travelling);
        Assert.DoesNotContain("CharacterPanel", travelling);
        Assert.InRange(RoadX(), -640, -1);

        var back = Run("wait 5", "show");
        Assert.Contains("text Message", back);
        Assert.Contains("text CharacterPanel(Clone): bob", back);
        Assert.Contains("image Sun at (181,", back);
        Assert.Equal("True\n", Run("check Distance 5"));
        var stopped = RoadX();
        Run("wait 1");
        Assert.Equal(stopped, RoadX());
    }

    /// <summary>
    /// Both checks start from SetTime 20, so the tenth of a second between 6 and 6.1 seconds alone
    /// takes the sun from -120 to -479, drops the sky alpha from 1 to 0 and brings the moon up to
    /// 241.
    /// </summary>
    [Fact]
    public void DayCycleMovesSunMoonAndSkyAMinuteAFrame()
    {
        ToGame();
        var evening = Run("do SetTime 20", "wait 6", "show");
        Assert.Contains("image Sun at (-120,", evening);
        Assert.Contains("image Sky at (0, 0) alpha 1.00", evening);
        var night = Run("do SetTime 20", "wait 6.1", "show");
        Assert.Contains("image Sun at (-479,", night);
        Assert.Contains("image Moon at (241,", night);
        Assert.Contains("image Sky at (0, 0) alpha 0.00", night);

        Assert.Contains("image Sun at (-718,", Run("do TestDayCycle", "wait 25", "show"));
    }

    /// <summary>
    /// With gaps of 5 to 9 seconds, nothing has fired after 4.7 seconds. 18 seconds hold at least
    /// two triggers (9 + 9) and at most three (5 + 5 + 5 = 15, while a fourth would need 20).
    /// </summary>
    [Fact]
    public void BackgroundEventsComeEveryFiveToNineSeconds()
    {
        ToGame();
        var animator = Object.FindObjectOfType<TravelManager>().RandomBackgroundStuff.GetComponent<Animator>();
        Run("wait 4.7");
        Assert.Empty(animator.triggers);
        Run("wait 13.3");
        Assert.InRange(animator.triggers.Count, 2, 3);
        Assert.All(animator.triggers, t => Assert.Contains(t, new[] { "Birds", "Clouds" }));
    }

    /// <summary>
    /// Typing "a" keeps only the root entries whose names contain it, so xz drops out. DownArrow
    /// highlights the first match and Return opens it as the path "asd/". F12 returns to the
    /// unfiltered root, and it does so again after four moves down inside asd.
    /// </summary>
    [Fact]
    public void ConsoleFiltersChoosesEntersAndGoesBack()
    {
        ToGame();
        foreach (var name in new[] { "b", "c", "d", "e" })
        {
            Object.FindObjectOfType<HyperConsoleGUI>().console.AddNode("asd/" + name);
        }
        Assert.Contains("ConsoleText: <color=#0000FFFF>: a</color>\n    asd\n    aaaaa\n", Run("type a", "show"));
        Assert.Contains("<color=#FF0000FF>asd</color>", Run("key DownArrow", "show"));
        Assert.Contains("ConsoleText: <color=#0000FFFF>asd/: </color>\n", Run("key Return", "show"));
        var root = "ConsoleText: <color=#0000FFFF>: </color>\n    asd\n    aaaaa\n    xz\n";
        Assert.Contains(root, Run("key F12", "show"));
        Assert.Contains("asd/: </color>\n    b\n", Run("key DownArrow", "key Return", "show"));
        Assert.Contains(root, Run("key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow", "key F12", "show"));
    }

    /// <summary>
    /// Statics and a character's health are changed first, with LastEventTags null, and the Play
    /// click alone has to set all of them back.
    /// </summary>
    [Fact]
    public void PlayClearsTheLastRun()
    {
        Statics.LastEventTags = null;
        Statics.DistanceInKm = 7;
        Statics.EventsExecuted = 4;
        Run("wait 1.1");
        CharactersRotator.Instance.Characters[0].Health = 0;
        Run("click PlayBtn");
        Assert.Equal("False\n", Run("check InLastEventTags rain"));
        Assert.Equal(0, Statics.DistanceInKm);
        Assert.Equal(0, Statics.EventsExecuted);
        Assert.Equal(100, CharactersRotator.Instance.Characters[0].Health);
    }

    /// <summary>
    /// The storm is due after two turns and the buff takes 5 health on each of two turns, so the
    /// first Next shows 95 with IsHurt. The third Next shows the storm at 90 with the status gone,
    /// and three turns have moved the sun between 240 - 3 * 89 = -27 and 240 - 3 * 30 = 150. The
    /// fourth Next shows an empty message, since a due event is shown only once.
    /// </summary>
    [Fact]
    public void TurnsShowDueEventsApplyBuffsAndMoveTheClock()
    {
        ToGame();
        var sun = Object.FindObjectOfType<TravelManager>().SunObject.transform;
        var first = Run("do SetFutureEvent storm 1 2", "do ApplyBuff health bob -5 2", "click NextBtn", "show");
        Assert.Contains("bob health 95 stamina 100 satiety 100 morale 100 IsHurt", first);
        var second = Run("click NextBtn", "show");
        Assert.Contains("text Message: \n", second);
        Assert.Contains("gui label Executed events: 2", second);

        var third = Run("click NextBtn", "wait 5", "show");
        Assert.Contains("text Message: A storm breaks over the road.", third);
        Assert.Contains("bob health 90 stamina 100 satiety 100 morale 100 \n", third);
        Assert.InRange(sun.position.x, 240 - 3 * 89, 240 - 3 * 30);
        Assert.Contains("text Message: \n", Run("click NextBtn", "show"));
    }

    /// <summary>
    /// LoseWithMessage ends the game, so the following Next click leaves the loss message in place
    /// and the executed event count at 0.
    /// </summary>
    [Fact]
    public void NoTurnAfterTheGameIsLost()
    {
        ToGame();
        var lost = Run("do LoseWithMessage Starved", "click NextBtn", "show");
        Assert.Contains("text Message: Nobody had anything left to eat.", lost);
        Assert.Contains("Executed events: 0", lost);
    }
}
