/*
 * Runs script text straight through TemporaryStaticGameActions, GameStringRequests, GraphicManager
 * and HyperConsole inside a live Game scene, and checks the stats, statuses, messages and queues
 * they change. The constructor marks the intro as shown, uses the scene commands to go from the
 * splash into Game, and keeps the message text and the click audio source that some tests read.
 * Errors captures Console.Error, where Debug writes here. InPolish switches to a culture that
 * writes decimals with a comma, to show that number parsing does not follow the current culture.
 * Parallel runs are turned off because all tests share the same static Player, Statics and
 * singletons.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    private readonly Text message;
    private readonly AudioSource click;

    public ScriptTests()
    {
        Statics.IntroShown = true;
        Player.Start();
        SceneTests.Run("wait 1.1", "click PlayBtn", "wait 1");
        message = UnityEngine.Object.FindObjectOfType<BlackoutWindow>().MessageText;
        click = UnityEngine.Object.FindObjectsOfType<AudioSource>().First(s => s.name == "click");
    }

    /// <summary>
    /// The first character of the roster, which the scripts call bob.
    /// </summary>
    private static Character Bob { get { return CharactersRotator.Instance.Characters[0]; } }

    /// <summary>
    /// The old writer is restored in finally, so a throwing action still leaves the console as it
    /// was; the captured text is returned only when the action returns normally.
    /// </summary>
    private static string Errors(Action action)
    {
        var log = new StringWriter();
        var console = Console.Error;
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(console);
        }
        return log.ToString();
    }

    private static void InPolish(Action action)
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// Of the five lines, three fail and are logged while the run goes on: an unknown name, a
    /// missing value, and a value that is not a number. The empty line is skipped without an error
    /// and the upper-case name still matches, so health ends at 100 - 10 = 90, then 90 - 2.5 = 87.5
    /// under the Polish culture.
    /// </summary>
    [Fact]
    public void DoRunsEveryLineInAnyCaseAndLogsTheFailingOnes()
    {
        var errors = Errors(() => TemporaryStaticGameActions.Do(
            "nosuch 1\nmodifystat health bob\nModifyStat health bob many\n\nMODIFYSTAT health bob -10"));

        Assert.Equal(90, Bob.Health);
        Assert.Equal(3, errors.Split('\n').Count(l => l.StartsWith("Error: Failed to invoke")));
        Assert.Contains("not found", errors);
        Assert.Contains("parameters missing", errors);
        Assert.Contains("Failed to parse value many", errors);

        InPolish(() => TemporaryStaticGameActions.Do("ModifyStat health bob -2.5"));
        Assert.Equal(87.5f, Bob.Health);
    }

    /// <summary>
    /// Ms stands for ModifyStat, h for health and sa for satiety, and ALL matches in any case. All
    /// three characters end at 105 health, and ann, the second character, ends at 99 satiety.
    /// </summary>
    [Fact]
    public void ModifyStatTakesOneIdOrAllAndAliases()
    {
        TemporaryStaticGameActions.Do("ModifyStat stamina bob -10\nMs h ALL 5\nMs sa ann -1");

        Assert.Equal(90, Bob.Stamina);
        Assert.Equal(new[] { 105f, 105f, 105f }, CharactersRotator.Instance.Characters.Select(c => c.Health));
        Assert.Equal(99, CharactersRotator.Instance.Characters[1].Satiety);
        Assert.Contains("Unknown stat", Errors(() => TemporaryStaticGameActions.Do("ModifyStat luck bob 1")));
    }

    /// <summary>
    /// Bob loses 5 health on each of three turns, giving 100 - 15 = 85, and everyone gains 2 morale
    /// for one turn, giving 102. By the fourth turn both buffs have run out and their statuses are
    /// gone.
    /// </summary>
    [Fact]
    public void BuffChangesTheStatEachTurnForItsTurnsWithAStatus()
    {
        TemporaryStaticGameActions.Do("ApplyBuff health bob -5 3\nAp m all 2 1");

        Assert.Equal(new[] { "IsHurt", "IsHappy" }, Bob.Statuses);
        for(var turn = 0; turn < 4; turn++)
        {
            CharactersContainer.Instance.NextTurn();
        }
        Assert.Equal(85, Bob.Health);
        Assert.Equal(102, CharactersRotator.Instance.Characters[1].Morale);
        Assert.Empty(Bob.Statuses);
    }

    /// <summary>
    /// Say stores a line longer than the word it was given, PlayAudio starts the source with that
    /// name, and each ending writes its own text into the message.
    /// </summary>
    [Fact]
    public void SayPlayAudioAndGameEnd()
    {
        TemporaryStaticGameActions.Do("Say bob Hello\nPlayAudio click\nLoseWithMessage Starved");
        Assert.Equal("Hello there.", Bob.LastSaid);
        Assert.True(click.isPlaying);
        Assert.Equal("Nobody had anything left to eat.", message.text);

        TemporaryStaticGameActions.Do("Win");
        Assert.Equal("You made it. The lights are on here.", message.text);
    }

    /// <summary>
    /// Both events wait until 3 turns have run. Village, with the higher number 5, comes out before
    /// storm, and each is handed out only once.
    /// </summary>
    [Fact]
    public void FutureEventIsDueAfterItsTurnsOnceAndByPriority()
    {
        TemporaryStaticGameActions.Do("SetFutureEvent storm 1 3\nSetFutureEvent village 5 3");
        var queue = BlackoutEventQueue.Instance;
        Statics.EventsExecuted = 2;
        Assert.Null(queue.GetNextEvent());

        Statics.EventsExecuted = 3;
        Assert.Equal("village", queue.GetNextEvent().Id);
        Assert.Equal("storm", queue.GetNextEvent().Id);
        Assert.Null(queue.GetNextEvent());
    }

    /// <summary>
    /// Check is true only when every line holds. An empty script counts as true, IsAfterTurn
    /// includes the turn itself, and an unknown character is neither alive nor dead.
    /// </summary>
    [Fact]
    public void CheckersAndCheckNeedingEveryLine()
    {
        Statics.DistanceInKm = 5;
        Statics.EventsExecuted = 2;
        TemporaryStaticGameActions.Do("SetLastEventTags rain,night\nModifyStat health ann -100");

        Assert.True(TemporaryStaticGameActions.Check("Distance 5\nDistanceDone 4\nIsAfterTurn 2\nInLastEventTags night\nInTeam bob\nIsAlive bob\nIsDead ann\nCheckChance 1"));
        Assert.False(TemporaryStaticGameActions.Check("InTeam bob\nDistance 6"));
        Assert.False(TemporaryStaticGameActions.Check("IsAfterTurn 3"));
        Assert.False(TemporaryStaticGameActions.Check("InLastEventTags day"));
        Assert.False(TemporaryStaticGameActions.Check("CheckChance 0"));
        Assert.False(TemporaryStaticGameActions.Check("IsAlive nobody"));
        Assert.False(TemporaryStaticGameActions.Check("IsDead nobody"));
        Assert.True(TemporaryStaticGameActions.Check(""));
        // No early stop: the line after a false one still runs, and its failure is thrown.
        Assert.ThrowsAny<Exception>(() => Errors(() => TemporaryStaticGameActions.Check("IsAlive ann\nnosuch")));
    }

    /// <summary>
    /// The function name matches in any case, and the bool result comes back as its text form.
    /// </summary>
    [Fact]
    public void AsStringGivesTheResult()
    {
        Assert.Equal("True", TemporaryStaticGameActions.AsString("isAlive bob"));
    }

    /// <summary>
    /// Validate only parses: the health change is not applied, and an unknown name, an extra
    /// argument or a non-number fails it.
    /// </summary>
    [Fact]
    public void ValidateRunsNothing()
    {
        Assert.True(TemporaryStaticGameActions.Validate("ModifyStat health bob -50\nIsAlive bob"));
        Assert.Equal(100, Bob.Health);
        Errors(() =>
        {
            Assert.False(TemporaryStaticGameActions.Validate("IsAlive bob\nnosuch"));
            Assert.False(TemporaryStaticGameActions.Validate("IsAlive bob ann"));
            Assert.False(TemporaryStaticGameActions.Validate("Distance far"));
        });
    }

    /// <summary>
    /// A plain string comes back as itself. With rand#first#second#chance, a chance of 1 always
    /// gives the first choice and -1 the second, whatever the culture; an unknown plain string
    /// throws.
    /// </summary>
    [Fact]
    public void StringRequests()
    {
        Assert.Equal("a", GameStringRequests.Get("a"));
        Assert.Equal("yes", GameStringRequests.Get("rand#yes#no#1"));
        Assert.Equal("no", GameStringRequests.Get("rand#yes#no#-1"));
        InPolish(() => Assert.Equal("yes", GameStringRequests.Get("rand#yes#no#1.0")));
        Assert.Throws<Exception>(() => GameStringRequests.Get("b"));
    }

    /// <summary>
    /// Names must match exactly, including case; a miss throws InvalidOperationException.
    /// </summary>
    [Fact]
    public void StatInfoByExactName()
    {
        var graphics = GraphicManager.Instance;
        Assert.Equal("satiety", graphics.GetStatInfo("satiety").StatName);
        Assert.Equal(new Vector2(0, 0), graphics.GetStatInfo("health").GetEmptyPixels(true));
        Assert.Throws<InvalidOperationException>(() => graphics.GetStatInfo("Health"));
    }

    /// <summary>
    /// Empty segments in a path are ignored, so teleport lands under tools, and a leading slash
    /// does not matter. Recommendations are the children whose names contain the fragment,
    /// case-sensitively, and an action such as mark has none.
    /// </summary>
    [Fact]
    public void HyperConsoleRecommendsByFragmentAlongAPath()
    {
        var console = new HyperConsole();
        console.AddNode("tools/map");
        console.AddAction("tools", "mark", null);
        console.AddNode("tools//teleport/");

        Assert.Equal(new[] { "map", "mark" }, console.GetRecomendations("tools/", "ma").Select(e => e.Name));
        Assert.Equal(new[] { "map", "mark", "teleport" }, console.GetRecomendations("/tools", "").Select(e => e.Name));
        Assert.Empty(console.GetRecomendations("tools/mark", ""));
        Assert.Empty(console.GetRecomendations("", "T"));
    }
}
