/*
 * Tests drive two scenes through the Play helpers: each one starts a scene, advances time with
 * "wait" commands or sends messages, then checks spawned soldiers, the wave text, scene reloads
 * and which objects are shown. Start resets prefs, player health and time scale first, so each
 * test begins from the same static state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class OtherScenesTests
{
    /// <summary>
    /// Soldiers are matched by the name Unity gives an instantiated prefab copy, so other objects
    /// never count.
    /// </summary>
    static GameObject[] Spawned() => Engine.objects.Where(g => g.name == "Soldier(Clone)").ToArray();
    static void KillSpawned()
    {
        // Spawned returns an array, so the loop walks a snapshot that messages removing soldiers
        // cannot change.
        foreach (var enemy in Spawned()) { enemy.SendMessage("EnemyDied", false); enemy.SendMessage("EnemyDied", false); }
    }

    [Fact]
    public void SpawningSendsGrowingWavesThenAccomplishesTheMissionAndReloads()
    {
        Start("D_Scene1-GamePlay");
        Run("wait 12.1");
        // The first wave has four soldiers by 12.1 seconds, checked by x position in object-list
        // order.
        Assert.Equal(new[] { -4f, 0, 4, -4 }, Spawned().Select(e => e.transform.position.x));
        Run("wait 4");
        Assert.Equal(4, Spawned().Length);
        KillSpawned();
        Run("wait 2.7");
        Assert.Equal(" Wave Completed\t1", Text("WaveText"));
        Run("wait 24");
        // The second wave has grown to six soldiers.
        Assert.Equal(6, Spawned().Length);
        var text = Obj("WaveText").GetComponent<GUIText>();
        // The load count is read before the kill, so the assert proves exactly one reload.
        var loads = Engine.loads;
        KillSpawned();
        Run("wait 2.7");
        Assert.Equal(" Mission Accomplished\tReloading Level ", text.text);
        Assert.Equal(loads + 1, Engine.loads);
    }

    [Fact]
    public void EnemiesKilledBeforeTheWaveHasSpawnedDoNotCompleteIt()
    {
        Start("D_Scene1-GamePlay");
        Run("wait 0.1");
        KillSpawned();
        Run("wait 4.5");
        // Kills at 0.1 seconds leave the wave text empty, and two soldiers at x 0 and 4 still
        // spawn afterwards.
        Assert.Equal("", Text("WaveText"));
        Assert.Equal(new[] { 0f, 4 }, Spawned().Select(e => e.transform.position.x));
    }

    [Fact]
    public void DeadPlayerSeesMissionFailedAndTheSceneReloads()
    {
        Start("D_Scene1-GamePlay");
        var loads = Engine.loads;
        Run("wait 0.1", "send Player Damage 100");
        Assert.Equal(" Mission Failed You Died Reloading Level ", Text("WaveText"));
        Run("wait 1.1");
        // After the reload, health is back at 100.
        Assert.Equal((loads + 1, 100f), (Engine.loads, PlayerHealth.health));
    }

    [Fact]
    public void WaveEndButtonLogsMouseEvents()
    {
        Start("WaveManagerScene");
        var log = new StringWriter();
        var error = System.Console.Error;
        // The error stream is captured and restored before asserting.
        System.Console.SetError(log);
        Run("send WaveEnd OnMouseEnter", "send WaveEnd OnMouseExit", "click WaveEnd");
        System.Console.SetError(error);
        // The filter keeps only the four expected lines, in logged order, and the spelling must
        // match exactly.
        Assert.Equal(new[] { "IM", "Out", "Clicked", "Unlciked" }, log.ToString().Split('\n').Where(l => l is "IM" or "Out" or "Clicked" or "Unlciked"));
    }

    [Fact]
    public void DestroyThisTimedRemovesItsObjectAfterFiveSeconds()
    {
        Start("WaveManagerScene");
        var raider = Obj("Raider1");
        Run("wait 4.9");
        // A GameObject converts to true until Unity destroys it.
        Assert.True(raider);
        Run("wait 0.2");
        Assert.False(raider);
    }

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
        // WaveNum stays at 1 after the last wave.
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
