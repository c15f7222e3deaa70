using UnityEngine;
using Xunit;
using static Play;

public class WaveSceneTests
{
    [Fact]
    public void WaveManagerShowsOneWaveAtATimeAndStopsAfterTheLast()
    {
        Start("WaveManagerScene");
        Assert.True(Shown("Wave1"));
        Assert.False(Shown("Wave2"));
        Run("wait 5.2");
        Assert.True(Shown("Wave1"));
        Run("wait 0.5");
        Assert.False(Shown("Wave1"));
        Assert.True(Shown("Wave2"));
        Run("wait 6");
        Assert.False(Shown("Wave1") || Shown("Wave2"));
        Assert.Equal(1, WaveManager.WaveNum);
    }

    [Fact]
    public void WaveIntroHidesItsEnemiesThenProceedShowsThemWithPlayerAndControls()
    {
        Start("WaveManagerScene");
        Assert.False(Shown("Scout"));
        Assert.True(Shown("IntroText"));
        Run("send WaveIntro Proceed");
        Assert.False(Shown("IntroText"));
        Assert.True(Shown("Scout") && Shown("Player") && Shown("Controls"));
    }
}
