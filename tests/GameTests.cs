using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test starts the example on a fresh scene, types its commands and reads what it prints.
/// </summary>
public class GameTests
{
    private static string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process example = Process.Start(start);
        example.StandardInput.Write(string.Join("\n", commands) + "\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return output;
    }

    [Fact]
    public void MoveWalksAtSpeedAndStopsWhenTheStickIsLetGo()
    {
        string output = Play("stick 1 0", "wait 19", "show", "stick 0 0", "wait 10", "show");
        Assert.Equal(2, Regex.Matches(output, "player x=2.00 y=0.50").Count);
    }
}
