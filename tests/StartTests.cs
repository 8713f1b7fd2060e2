using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartBuildsTheMenuSceneAndQuits()
    {
        Play.Fresh();
        EngineHost.Run(1f);
        Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.Exceptions);
        Player.Quit();
    }
}
