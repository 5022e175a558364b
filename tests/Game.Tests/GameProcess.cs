/*
 * Starts the built game (Game.dll beside the tests) as its own process with its own data folder
 * (GAME_DATA_DIR), types the given commands on its standard input and returns what it printed.
 * After cuts that output from the last time a command was typed; OutputOf cuts what one typing
 * of it printed. StartHere starts the game inside the test process instead, on a fresh engine
 * with no manager or listener left from an earlier start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class GameProcess
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static void StartHere()
    {
        UnityEngine.Engine.Reset();
        // Every manager derives from Singletone of itself, so its base type holds its instance.
        foreach (Type type in typeof(GameMain).Assembly.GetTypes())
        {
            if (type.BaseType is { IsGenericType: true } singleton && singleton.GetGenericTypeDefinition() == typeof(Singletone<>))
                singleton.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        EventManager.EventDict.Clear();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", NewDataDir());
        new HostRunner().Start();
    }

    public static string Play(string dataDir, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = dataDir,
        };
        info.Environment["GAME_DATA_DIR"] = dataDir;
        using Process process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        foreach (string command in commands) process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        if (!process.WaitForExit(120000)) process.Kill();
        return output.Result + error.Result;
    }

    public static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

    // What the nth typing of a command printed, up to the next command.
    public static string OutputOf(string output, string command, int nth = 1)
    {
        int at = -1;
        for (int i = 0; i < nth; i++) at = output.IndexOf("> " + command, at + 1);
        int end = output.IndexOf("\n> ", at + 1);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }
}
