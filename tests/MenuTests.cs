using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void LockedLevelShowsLockAndDisablesPlayUntilUnlocked()
    {
        Start("_LiveScene");
        Run("click PlayButton");
        Assert.Equal("LockTexture", Image("Level2"));
        Run("click Level2", "click Play");
        Assert.Equal("Level2Description", Image("Description"));
        Assert.Equal("_LiveScene", Application.loadedLevelName);

        PlayerPrefs.SetInt("Level2Unlocked", 1);
        Host.Start("_LiveScene");
        Run("click PlayButton", "click Level2");
        Assert.Equal("ButtonNormal", Image("Level2"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerDamage"));
        Run("click Play");
        Assert.Equal("_GamePlayScene2", Application.loadedLevelName);
    }
}
