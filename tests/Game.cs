using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Loads the start's scenes on a fresh save and drives them with the start's own commands.</summary>
static class Game
{
    public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Environment.ProcessId + ".txt");

    static Game() => Scenes.Register();

    public static void Fresh()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", SaveFile);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.quit = false;
        (Constants.selectedLevel, Constants.selectedMission, Constants.selectedCharacter) = (1, 1, 0);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.EndFrame();
    }

    /// <summary>GamePlay at that level, with the instructions over when skipped is set.</summary>
    public static void Level(int level, bool skipInstructions = true)
    {
        Constants.selectedLevel = level;
        Load("GamePlay");
        if (skipInstructions) Engine.Run(14.6f);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            string reply = Commands.Run(line);
            Assert.False(reply?.StartsWith("Can't") == true, reply);
        }
    }

    /// <summary>Hand hits a second apart, enough to take that much health.</summary>
    public static void Punch(string enemy, int hits)
    {
        for (int i = 0; i < hits; i++) Do("touch Hand " + enemy, "wait 1.1");
    }

    public static GameObject Obj(string path) => Commands.Find(path, false);
    public static T Get<T>(string path) => Obj(path).GetComponent<T>();
    public static bool Shown(string path) => Obj(path).activeInHierarchy;

    public static string Output(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
