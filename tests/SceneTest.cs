using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Base of the tests that play the game as a player does: the example's scenes, loaded from build index 0, and the
/// player's actions passed on through the example's own interpreter.
/// </summary>
public abstract class SceneTest : GameTest
{
    protected readonly StringWriter Screen = new StringWriter();

    protected SceneTest()
    {
        Scenes.RegisterAll();
    }

    /// <summary>Starts the game at build index 0 and runs until the main menu shows.</summary>
    protected void StartGame()
    {
        Player.LoadLevel(0);
        Player.Run(2f);
        Assert.Equal("MainMenu", Player.LoadedScene);
    }

    /// <summary>Plays the action lines as the example does between two actions.</summary>
    protected void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Actions.Do(line, Screen);
            if (Actions.Acts(line)) { Player.Frame(); Player.Frame(); }
        }
    }

    protected void PlayFile(string name)
    {
        Play(File.ReadAllLines(Path.Combine(ExampleDir, name)));
    }

    protected static string ExampleDir
    {
        get
        {
            string dir = System.AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "example"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "example");
        }
    }

    protected static GameObject Find(string path)
    {
        GameObject found = Actions.Find(path);
        Assert.True(found != null, "not on screen: " + path);
        return found;
    }

    protected static string TextOf(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return Actions.Find(path) != null;
    }

    protected static void Save(DataBase.Keys key, string value)
    {
        DataBase.SetSecureString(key, value, MainMenu.FinalAppleId);
    }

    protected static string Saved(DataBase.Keys key)
    {
        return DataBase.GetSecureString(key, MainMenu.FinalAppleId);
    }

    /// <summary>A player past the map's first tutorial and the level tutorials.</summary>
    protected static void PastTheTutorials()
    {
        DataBase.SetInt(DataBase.Keys.MapTutorial_1, 1);
        foreach (var key in new[] { DataBase.Keys.LevelTutorial1, DataBase.Keys.LevelTutorial2, DataBase.Keys.LevelTutorial3 })
            DataBase.SetInt(key, 1);
    }

    /// <summary>
    /// The save of a player past the map's first tutorial who finished levels 1..n with these statuses (4 gold,
    /// 3 silver, 2 bronze, 1 no medal) and best times.
    /// </summary>
    protected static void Finished(params (int status, int time)[] levels)
    {
        string[] status = new string[120], times = new string[120];
        for (int i = 0; i < 120; i++)
        {
            status[i] = i < levels.Length ? levels[i].status.ToString() : "0";
            times[i] = i < levels.Length ? levels[i].time.ToString() : "3599";
        }
        Save(DataBase.Keys.LevelsStatus, string.Join(",", status) + ",");
        Save(DataBase.Keys.LevelTimeStatue, string.Join(",", times) + ",");
        Save(DataBase.Keys.CurrentLevel, levels.Length.ToString());
        DataBase.SetInt(DataBase.Keys.MapTutorial_1, 1);
    }
}
