// Runs the game in this process as the host starts it: a fresh engine with a save folder of its
// own, and the host's commands. Restart starts it again on the same save, as a new process would.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
    public readonly string SaveFolder = Directory.CreateTempSubdirectory("game-save").FullName;
    public readonly List<string> Problems = new List<string>();

    public GameRun()
    {
        Application.logMessageReceived += OnLog;
        Start();
    }

    void OnLog(string text, string stackTrace, LogType type)
    {
        if (type == LogType.Exception || type == LogType.Error) Problems.Add(text);
    }

    void Start()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
        EngineLoop.Reset();
        // A new process starts without the pools' static lists of loaded prefabs.
        Pool_Char._poolItemNameList = null;
        Pool_Eff._poolItemNameList = null;
        Assert.True(Host.Start(), "the game did not get ready");
    }

    public void Restart() => Start();

    // Runs host commands; returns what they printed.
    public string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Host.Execute(line, output);
        return output.ToString();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}
