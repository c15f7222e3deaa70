using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameplayTests
{
    static void Kill(string enemy) => Run($"send {enemy} EnemyDied false", $"send {enemy} EnemyDied false");

    [Fact]
    public void ClearedWaveIsNumberedFromOneAndTheNextAppearsWithItsCount()
    {
        Start("_GamePlayScene1");
        Assert.Equal("3", Text("TotalEnemies"));
        Kill("Runner");
        Kill("Patroller");
        Run("wait 3.1");
        Assert.Equal("2", Text("KilledEnemies"));
        Kill("Tank");
        Run("wait 0.1");
        Assert.Equal(" Wave Completed\t1", Text("WaveText"));
        Assert.True(Shown("Wave2"));
        Run("wait 1");
        Assert.Equal("2", Text("TotalEnemies"));
        Assert.Equal("", Text("WaveText"));
    }

    [Fact]
    public void CrouchButtonSwapsImagesAndThePlayerFollowsIt()
    {
        Start("_GamePlayScene1");
        var input = Obj("Player").GetComponent<FPSinput>();
        Run("send Crouch OnMouseDown");
        Assert.Equal("onClick", Image("Crouch"));
        Run("send Crouch OnMouseUp");
        Assert.Equal("offNorml", Image("Crouch"));
        Assert.True(input.IsCrouch);
        Run("click Crouch");
        Assert.Equal("onNorml", Image("Crouch"));
        Assert.False(input.IsCrouch);
    }
}
