/*
 * Runs the example as a separate dotnet process for each test and checks what it prints. Play
 * feeds a script of commands, in which ", " separates lines, and returns standard output followed
 * by standard error, so any error lines come after every shown line. Found keeps the regex matches
 * in output order joined by " | ", and each test compares that string to the expected values,
 * usually one group per show.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
    private static string Play(string commands)
    {
        using Process example = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        });
        // The final newline lets the last command be read, and closing input ends the example's
        // read loop so ReadToEnd returns.
        example.StandardInput.Write(commands.Replace(", ", "\n") + "\n");
        example.StandardInput.Close();
        return example.StandardOutput.ReadToEnd() + example.StandardError.ReadToEnd();
    }

    /// <summary>
    /// No match gives an empty string.
    /// </summary>
    private static string Found(string output, string pattern) => string.Join(" | ", Regex.Matches(output, pattern).Select(m => m.Value));

    [Fact]
    public void MoveWalksAtSpeedAndStops()
    {
        // stick runs one frame itself, so stick 1 0 and wait 19 make 20 frames of 0.02 s, 0.4 s,
        // which at speed 5 gives x=2.00; the second show is unchanged once the stick is released.
        Assert.Equal("player x=2.00 | player x=2.00",
            Found(Play("stick 1 0, wait 19, show, stick 0 0, wait 10, show"), "player x=\\S+"));
    }

    [Fact]
    public void JumpRisesAndLandsButNotAgainInTheAir()
    {
        Assert.Equal("y=1.78 ground=False | y=2.13 ground=False | y=0.50 ground=True",
            Found(Play("press buttonSouth, wait 10, show, press buttonSouth, wait 3, show, wait 60, show"), "y=\\S+ ground=\\S+"));
    }

    [Fact]
    public void WallJumpPushesAnAirbornePlayerAway()
    {
        Assert.Equal("x=9.10 y=2.93 ground=False wall=True | x=8.04 y=2.86 ground=False wall=False",
            Found(Play("stick 1 0, wait 95, stick -1 0, wait 10, press buttonSouth, wait 3, press buttonSouth, wait 3, "
            + "stick 1 0, wait 25, show, stick 0 0, press buttonSouth, wait 5, show"), "x=\\S+ y.*wall=\\S+"));
    }

    [Fact]
    public void DashThrowsOnceUntilLanding()
    {
        // The lookahead after y keeps the player line, where a space follows y, and drops the
        // camera line, which ends there; "press buttonEast, show" prints with no frame after the
        // release.
        Assert.Equal("x=3.40 y=0.50 | dashes=1 | x=6.90 y=2.98 | dashes=0 | x=7.00 y=2.97 | dashes=0 | x=9.10 y=0.50 | dashes=1",
            Found(Play("stick 1 0, press buttonEast, wait 10, show, stick 0 0, press buttonSouth, wait 12, "
            + "stick 1 0, press buttonEast, wait 11, show, press buttonEast, show, wait 80, show"), "x=\\S+ y=[\\d.]+(?= )|dashes=\\S+"));
    }

    [Fact]
    public void SecretSequenceNeedsEveryEntry()
    {
        string end = "stick -1 0, stick 0 0, stick 1 0, stick 0 0, stick -1 0, stick 0 0, stick 1 0, stick 0 0, press buttonEast, press buttonSouth, press start";
        Assert.Contains("Secret !", Play("stick 0 1, stick 0 0, stick 0 1, stick 0 0, stick 0 -1, stick 0 0, stick 0 -1, stick 0 0, " + end));
        // The second script has one right entry where the first has two downs, so the sequence is
        // incomplete.
        Assert.DoesNotContain("Secret !", Play("stick 0 1, stick 0 0, stick 0 1, stick 0 0, stick 1 0, stick 0 0, " + end));
    }

    [Fact]
    public void PickUpHidesListsAndShowsItemsInOrder()
    {
        Assert.Equal("inventory Sword | slots=Sword,-,-,- | Sword=hidden Shield=5.00,0.50 | inventory Sword,Shield | slots=Sword,Shield,-,- | Sword=hidden Shield=hidden",
            Found(Play("stick 1 0, wait 25, show, wait 20, show"), "inventory \\S+|slots=\\S+|Sword=\\S+ \\S+"));
    }

    [Fact]
    public void ChooseKeepsIndexAndCursorInStep()
    {
        Assert.Equal("chosen=1 cursor=-50 | chosen=0 cursor=-150 | chosen=0 cursor=-150 | chosen=1 cursor=-150 | chosen=0 cursor=-150",
            Found(Play("stick 1 0, wait 40, stick 0 0, scroll 1, wait 1, show, scroll -1, wait 1, show, scroll -1, wait 1, show, key R, key R, show, key F, show"), "chosen.*cursor=\\S+"));
    }

    [Fact]
    public void DropPutsTheItemBesideThePlayerAndClearsItsSlot()
    {
        // The \w+Exception alternative makes any script exception printed on standard error appear
        // among the matches and fail the test.
        Assert.Equal("player x=4.10 | slots=Sword,-,-,- | Shield=5.45,0.50 | player x=4.10 | slots=-,-,-,- | Shield=5.45,0.50",
            Found(Play("stick 1 0, wait 40, stick 0 0, scroll 1, scroll 1, key E, show, key E, key E, show"), "player x=\\S+|slots=\\S+|Shield=\\S+|\\w+Exception"));
    }

    [Fact]
    public void TalkTypesTheLinesOnceInsideTheZone()
    {
        // The first Space comes before the player walks left into the zone, and the text is still
        // null then, which prints as empty quotes.
        Assert.Equal("dialogue \"\" | dialogue \"hell\" | peut pas frere | terminer | dialogue \"...\"",
            Found(Play("key Space, show, stick -1 0, wait 59, stick 0 0, key Space, wait 3, show, key Space, wait 300, show"), "dialogue .*|peut pas frere|terminer"));
    }

    [Fact]
    public void CameraLagsThenSettlesOnThePlayer()
    {
        // Each show prints the player line and then the camera line, so the pairs are player then
        // camera after 20 frames, and the same again 100 frames later.
        Assert.Equal("x=2.00 y=0.50 | x=0.78 y=0.50 | x=2.00 y=0.50 | x=2.00 y=0.50",
            Found(Play("stick 1 0, wait 19, show, stick 0 0, wait 100, show"), "x=\\S+ y=[\\d.]+"));
    }
}
