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
}
