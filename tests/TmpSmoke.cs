using UnityEngine;
using Xunit;
public class TmpSmoke : SceneTest
{
    [Fact]
    public void AllLevelsStart()
    {
        StartGame();
        for (int k = 1; k <= 120; k++)
        {
            Levels.SceneName = k.ToString();
            Player.LoadLevel("1");
            Player.Run(k % 30 == 1 ? 45f : 1f);
            Assert.Equal("1", Player.LoadedScene);
            string error = Log.Find(l => l.Contains("Exception"));
            Assert.True(error == null, k + ": " + error);
        }
    }
}
