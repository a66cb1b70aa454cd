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
}
