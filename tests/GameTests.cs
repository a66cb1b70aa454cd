using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each test starts the example on a fresh scene, types its commands and reads what it prints.
public class GameTests
{
    private static string Play(string commands)
    {
        using Process example = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        });
        example.StandardInput.Write(commands.Replace(", ", "\n") + "\n");
        example.StandardInput.Close();
        return example.StandardOutput.ReadToEnd() + example.StandardError.ReadToEnd();
    }

    private static string Found(string output, string pattern) => string.Join(" | ", Regex.Matches(output, pattern).Select(m => m.Value));

    [Fact]
    public void MoveWalksAtSpeedAndStops()
    {
        Assert.Equal("player x=2.00 | player x=2.00",
            Found(Play("stick 1 0, wait 19, show, stick 0 0, wait 10, show"), "player x=\\S+"));
    }

    [Fact]
    public void WallJumpPushesAnAirbornePlayerAway()
    {
        Assert.Equal("x=9.10 y=2.53 ground=False wall=True | x=8.04 y=2.83 ground=False wall=False",
            Found(Play("stick 1 0, wait 75, press buttonSouth, wait 20, show, stick 0 0, press buttonSouth, wait 5, show"), "x=\\S+ y.*wall=\\S+"));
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
        Assert.Equal("player x=4.10 | slots=Sword,-,-,- | Shield=5.45,0.50 | player x=4.10 | slots=-,-,-,- | Shield=5.45,0.50",
            Found(Play("stick 1 0, wait 40, stick 0 0, scroll 1, wait 1, key E, show, key E, key E, show"), "player x=\\S+|slots=\\S+|Shield=\\S+|\\w+Exception"));
    }
}
