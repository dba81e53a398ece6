/*
 * Checks the Logo scene's timed switch to the next scene and the line it logs on its first frame.
 * The assembly attribute turns off xUnit's parallel running, because the tests share static scene
 * state and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogoTests
{
    [Fact]
    public void LogoOpensTheSceneAtBuildIndexOneAfterSevenSeconds()
    {
        Host.Reset("Logo", "MainMenu");
        new GameObject("logo").AddComponent<LogoVM>();
        Host.Run(6.9f);
        Assert.Equal("Logo", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}

public class StringToIntTests
{
    [Fact]
    public void StringToIntLogsTheDigitsOfItsString()
    {
        Game.Start("Logo");
        Assert.Contains("Result to INT: 12345", Game.Log(Host.Frame));
    }
}
