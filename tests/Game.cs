using System;
using System.IO;
using UnityEngine;

/// <summary>Puts each test on a fresh save of its own.</summary>
static class Game
{
    public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".txt");

    public static void Fresh()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", SaveFile);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }
}
