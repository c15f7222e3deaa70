/*
 * These tests build a scene with Start, then drive it with Run commands such as "wait", "click",
 * "send", "move", "aim" and "touch". Afterwards they read text, images, visibility, PlayerPrefs
 * and static fields through the Play helpers. Run's result is checked for clip names such as
 * "BulletHitSound" or "fireSound", so tests can assert which sounds a step made. The waits are
 * chosen to pass just beyond each delay in play, so an assertion falls on the far side of that
 * delay. Object checks like Assert.False(bullet) rely on a destroyed object testing false.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameplayTests
{
    /// <summary>
    /// Two EnemyDied sends kill any enemy: the first hit only halves its health bar, as the Soldier
    /// test shows.
    /// </summary>
    static void Kill(params string[] enemies)
    {
        foreach (var enemy in enemies) Run($"send {enemy} EnemyDied false", $"send {enemy} EnemyDied false");
    }
    /// <summary>
    /// This reads the name of the enemy's health-bar sprite. It gives null once the sprite is
    /// cleared, which happens when the enemy starts dying.
    /// </summary>
    static string Bar(string enemy) => Obj(enemy).transform.FindChild("EnemyHealthBar").gameObject.GetComponent<SpriteRenderer>().sprite?.name;
    static string Animation(string enemy) => Obj(enemy).GetComponent<Animation>().playing;
    static GameObject Bullet() => Obj("Bullet(Clone)");

    [Fact]
    public void ClearedWaveIsNumberedFromOneAndTheNextAppearsWithItsCount()
    {
        Start("_GamePlayScene1");
        Assert.Equal("3", Text("TotalEnemies"));
        Kill("Runner", "Patroller");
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
    public void FourthWaveClearedIsMissionAccomplishedAndUnlocksTheNextLevel()
    {
        // PlayerLevel is set after Start, so it takes effect only when the mission ends. It is
        // level 1 that unlocks Level2.
        Start("_GamePlayScene1");
        PlayerPrefs.SetInt("PlayerLevel", 1);
        // Each string is one wave's enemy list. Killing all of a wave and waiting 4.5 s lets the
        // next wave appear.
        foreach (var wave in new[] { "Runner Patroller Tank", "Guard Soldier", "Captain", "Sergeant" })
        {
            Kill(wave.Split(' '));
            Run("wait 4.5");
        }
        Assert.True(Shown("MissionAccomplished") && Shown("GameOverMenu"));
        Assert.False(Shown("Player") || Shown("Controls"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));
    }

    [Fact]
    public void TimerStartsAtTheFirstFireAndCountsDown()
    {
        // The clock counts from 180 s and drops fractions. After 1.5 s, 178.5 s is left and shows
        // as "02 : 58".
        Start("_GamePlayScene1");
        Run("wait 1");
        Assert.Equal("", Text("TimeText"));
        Run("click Fire");
        Assert.Equal("03 : 00", Text("TimeText"));
        Run("wait 1.5", "click Fire");
        Assert.Equal("02 : 58", Text("TimeText"));
    }

    [Fact]
    public void TimeOverEndsTheGame()
    {
        Start("_GamePlayScene1");
        // With 2 s in total, 0.8 s of play leaves 1.2 s, which shows "00 : 01". After 0.4 s more,
        // 0.8 s is left, which shows "00 : 00", and the menu is already up.
        Obj("WaveManager").GetComponent<WaveManagerByCalbetix>().TotalTime = 2;
        Run("click Fire", "wait 0.8");
        Assert.Equal("00 : 01", Text("TimeText"));
        Assert.False(Shown("GameOverMenu"));
        Run("wait 0.4");
        Assert.Equal("00 : 00", Text("TimeText"));
        Assert.True(Shown("GameOverMenu"));
    }

    [Fact]
    public void DeathWithEnemiesAliveShowsTheInterstitialAndGameOver()
    {
        Start("_GamePlayScene1");
        // 100 damage kills the player at full health while the first wave is still alive.
        Run("send Player Damage 100");
        Assert.Equal(new[] { "AdmobInterShow" }, Obj("AdMobNorreRixController").GetComponent<AdMobNorreRixController>().asked);
        Assert.True(Shown("GameOverMenu"));
        Assert.False(Shown("Player"));
    }

    [Fact]
    public void FireTouchHitsTheEnemyInView()
    {
        Start("_GamePlayScene1");
        // A Stationary touch only swaps the button image. The shot is fired on Ended, and only the
        // aimed Tank loses half its bar.
        Run("aim Tank", "touch Fire Stationary");
        Assert.Equal("OnClick", Image("Fire"));
        Run("touch Fire Ended", "wait 0.1");
        Assert.Equal("OnNorml", Image("Fire"));
        Assert.Equal(("HalfHealth", "FullHealth"), (Bar("Tank"), Bar("Runner")));
        Assert.NotEqual("", Text("TimeText"));
    }

    [Fact]
    public void SoldierBleedsAtTheFirstHitAndDiesAtTheSecondTakingEnemyBulletsWithIt()
    {
        Start("_GamePlayScene1");
        // The 1.5 s wait lets a bullet exist before the player moves out of reach. That bullet
        // must vanish within 1.1 s of the Patroller's death.
        Run("wait 1.5", "move Player 0 1 -100");
        var bullet = Bullet();
        Assert.Contains("BulletHitSound", Run("send Patroller EnemyDied false"));
        Assert.True(Obj("Patroller").transform.FindChild("BloodSplash").gameObject.activeSelf);
        Assert.Equal("HalfHealth", Bar("Patroller"));
        Assert.Contains("DieSound", Run("send Patroller EnemyDied false"));
        Assert.Equal((null, "Dying"), (Bar("Patroller"), Animation("Patroller")));
        Run("wait 1.1");
        Assert.False(bullet);
        // The body is removed 3.1 s after death, counting both waits.
        Run("wait 2");
        Assert.Null(Obj("Patroller"));
    }

    [Fact]
    public void TankExplodesStopsAndChangesMaterial()
    {
        Start("_GamePlayScene1");
        Kill("Tank");
        Run("wait 0.1");
        var explosion = Obj("Explosion(Clone)");
        Assert.True(explosion.activeSelf);
        Assert.Equal("", Obj("Tank").tag);
        // Both checks must be false: the tank's Enemy component and the turret's LookTowards are
        // switched off.
        Assert.False(Obj("Tank").GetComponent<Enemy>().enabled || Obj("Turret").GetComponent<LookTowards>().enabled);
        Assert.Equal("Burnt", Obj("Body2").renderer.material.name);
        Run("wait 2");
        Assert.False(explosion);
    }

    [Fact]
    public void EnemiesInSightTurnAndFireOutOfRangeIdle()
    {
        Start("_GamePlayScene1");
        Run("wait 0.5");
        var ray = Obj("Patroller").transform.FindChild("RayPoint");
        // A dot product above 0.99 means the RayPoint points within about 8 degrees of the player.
        Assert.True(Vector3.Dot(ray.forward, (Obj("Player").transform.position - ray.position).normalized) > 0.99f);
        Assert.Equal(("Firing", "MoveTo"), (Animation("Patroller"), Animation("Runner")));
        // Moving the player 100 units back takes every enemy out of range.
        Run("move Player 0 1 -100", "wait 0.5");
        Assert.Equal(("Idle", "MoveBack"), (Animation("Patroller"), Animation("Runner")));
        Assert.False(Obj("Patroller").GetComponent<Enemy>().isShootingAvailable);
    }

    [Fact]
    public void EnemiesShootFromTheirRayPointWithSoundAndMuzzleFlash()
    {
        Start("_GamePlayScene1");
        // The loop steps 0.02 s at a time, so the muzzle check falls in the same short step as the
        // shot.
        while (!Run("wait 0.02").Contains("fireSound")) { }
        var muzzle = Obj("Patroller").transform.FindChild("Muzzle").gameObject;
        Assert.True(muzzle.activeSelf);
        // A distance under 12 units ties the bullet's start to this nearby Patroller.
        Assert.True(Vector3.Distance(Bullet().transform.position, Obj("Player").transform.position) < 12);
        Run("wait 0.3");
        Assert.False(muzzle.activeSelf);
    }

    [Fact]
    public void EnemyBulletHitsThePlayerForThePlayerDamage()
    {
        Start("_GamePlayScene1");
        // If each hit costs 2, the lost health is an even number, however many bullets land in the
        // second.
        PlayerPrefs.SetInt("PlayerDamage", 2);
        while (!Bullet()) Run("wait 0.02");
        var bullet = Bullet();
        Run("wait 1");
        Assert.False(bullet);
        Assert.Equal(0, (100 - PlayerHealth.health) % 2);
        Assert.True(PlayerHealth.health < 100);
    }

    [Fact]
    public void EnemyBulletIsGoneOnHittingAnythingElseOrAfterTenSeconds()
    {
        Start("_GamePlayScene1");
        // The copy starts at (0, 1, 13), where it hits something other than the player within 0.2
        // s. Health therefore stays at 100.
        var stray = Object.Instantiate(Obj("Bullet"), new Vector3(0, 1, 13), Quaternion.identity);
        Run("wait 0.2");
        Assert.False(stray);
        Assert.Equal(100, PlayerHealth.health);
        while (!Bullet()) Run("wait 0.02");
        var bullet = Bullet();
        // Once the player is out of reach, only the ten-second limit removes the bullet: it is
        // alive at 9.8 s and gone by 10 s.
        Run("move Player 0 1 -100", "wait 9.8");
        Assert.True(bullet);
        Run("wait 0.2");
        Assert.False(bullet);
    }

    [Fact]
    public void DamageSoundsBleedsAndSetsTheHealthBar()
    {
        Start("_GamePlayScene1");
        // The image shows health in tens, rounded down: 100 gives HealthBar10, 70 gives
        // HealthBar7, and the 4 left after 66 more gives HealthBar0.
        Assert.Equal("HealthBar10", Image("HealthBar"));
        // A hit that does not kill plays only BulletShot.
        Assert.Equal(new[] { "BulletShot" }, Run("send Player Damage 30"));
        Assert.Equal(70, PlayerHealth.health);
        Assert.True(Shown("BloodSplash"));
        Assert.Equal("HealthBar7", Image("HealthBar"));
        Assert.Contains("PlayerDieSound", Run("send Player Damage 66"));
        Assert.Equal("HealthBar0", Image("HealthBar"));
    }

    [Fact]
    public void MedicineHealsByLevelAndIsGone()
    {
        Start("_GamePlayScene1");
        PlayerPrefs.SetInt("PlayerLevel", 2);
        // At level 2, walking onto the medicine at z = -5 lifts health from 40 to 75, a gain of
        // 35.
        Run("send Player Damage 60", "move Player 0 1 -5");
        Assert.Equal(75, PlayerHealth.health);
        Assert.Null(Obj("Medicine"));
    }

    [Fact]
    public void CrouchButtonSwapsImagesAndThePlayerFollowsIt()
    {
        Start("_GamePlayScene1");
        var input = Obj("Player").GetComponent<FPSinput>();
        // Pressing shows onClick, and releasing shows the image for the new state. A second full
        // click switches back to onNorml and standing.
        Run("send Crouch OnMouseDown");
        Assert.Equal("onClick", Image("Crouch"));
        Run("send Crouch OnMouseUp");
        Assert.Equal("offNorml", Image("Crouch"));
        Assert.True(input.IsCrouch);
        Run("click Crouch");
        Assert.Equal("onNorml", Image("Crouch"));
        Assert.False(input.IsCrouch);
    }

    [Fact]
    public void ZoomAimsTheSniperAndDrawsTheScope()
    {
        Start("_GamePlayScene1");
        // Two Changes reach the sniper rifle. The scope is as tall as the 1080-pixel screen and
        // 1458 wide, centred by x = (1920 - 1458) / 2 = 231.
        Run("click Change", "click Change", "click Zoom");
        Assert.Equal("offNorml", Image("Zoom"));
        Assert.Equal("scopeTexture at (x:231, y:0, width:1458, height:1080)", string.Join(" ", GUI.drawn.Select(d => d.texture + " at " + d.rect)));
        Assert.False(Shown("Crosshair"));
        Run("click Zoom");
        Assert.Empty(GUI.drawn);
        Assert.True(Shown("Crosshair"));
        // OnReloadingAmmo resets the Zoom button to onClick, even while zoomed out.
        Run("send Zoom OnReloadingAmmo");
        Assert.Equal("onClick", Image("Zoom"));
    }

    [Fact]
    public void ChangeSelectsTheNextWeaponAndShowsIt()
    {
        Start("_GamePlayScene1");
        Run("click Change");
        Assert.Equal((false, true, false), (Shown("Pistol"), Shown("Rifle"), Shown("SniperRifle")));
        Assert.Equal("Weapon1", Image("GunDisplay"));
        // The scale is compared exactly, so the shown rifle must use this precise value.
        Assert.Equal(0.06198259f, Obj("GunDisplay").transform.localScale.x);
    }

    [Fact]
    public void PauseHoldsEnemyFireAndTheTimer()
    {
        Start("_GamePlayScene1");
        // Pause stops time. Over 3 s nothing fires and the clock text does not change.
        Run("click Fire", "wait 0.5", "click Pause");
        Assert.Equal(("offNorml", 0f), (Image("Pause"), Time.timeScale));
        var time = Text("TimeText");
        Assert.DoesNotContain("fireSound", Run("wait 3"));
        Assert.Equal(time, Text("TimeText"));
        Run("click Pause");
        Assert.Equal(("onNorml", 1f), (Image("Pause"), Time.timeScale));
        Assert.Contains("fireSound", Run("wait 1.5"));
    }

    [Fact]
    public void GameOverMenuGoesToMainMenuReplaysOrExits()
    {
        Start("_GamePlayScene1");
        // Going to the main menu restores health to 100 at once. The scene change comes about 2 s
        // later, and it leaves ControlFromGamePlay at 1 for the menu to read.
        Run("send Player Damage 100", "click MainMenu");
        Assert.Equal(100, PlayerHealth.health);
        Run("wait 2.1");
        Assert.Equal(("_LiveScene", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("ControlFromGamePlay")));

        Start("_GamePlayScene1");
        // Replay is clicked while still paused. It must clear the pause flag and restore time
        // scale 1, or the reloaded scene would start frozen.
        Run("click Pause", "send Player Damage 100", "click Replay");
        Assert.Equal((false, 1f), (PauseTextureontroller.Pause, Time.timeScale));
        var loads = Engine.loads;
        // Engine.loads goes up by one even though the scene name stays the same, which proves a
        // real reload.
        Run("wait 2.1");
        Assert.Equal((loads + 1, "_GamePlayScene1"), (Engine.loads, Application.loadedLevelName));

        Start("_GamePlayScene1");
        Run("send Player Damage 100", "click Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void PatrollerWalksBetweenItsTargetsAndGuardTakesItsPostForGood()
    {
        Start("_GamePlayScene1");
        // The starting values let the first samples settle the range. 150 steps of 0.02 s watch
        // the Patroller walk for 3 s between x = -5 and x = -1.
        float min = 0, max = -10;
        for (int i = 0; i < 150; i++, Run("wait 0.02"))
            (min, max) = (System.Math.Min(min, Obj("Patroller").transform.position.x), System.Math.Max(max, Obj("Patroller").transform.position.x));
        Assert.Equal((-5f, -1f), (min, max));
        Kill("Runner", "Patroller", "Tank");
        Run("wait 3.1");
        var guard = Obj("Guard").transform;
        // While the Guard walks to its post its RayPoint stays off. It stops at z = 15 within 0.3
        // s.
        Assert.False(guard.FindChild("RayPoint").gameObject.activeSelf);
        Run("wait 0.3");
        Assert.Equal(15f, guard.position.z);
        // Moved to z = 30, the Guard stays there with sight and turning back on, instead of
        // returning to its post.
        Run("move Guard -4 1 30");
        Assert.True(guard.FindChild("RayPoint").gameObject.activeSelf && guard.GetComponent<LookTowards>().enabled);
        Assert.Equal(30f, guard.position.z);
    }

    [Fact]
    public void TurretTurnsTowardThePlayerUntilStopped()
    {
        Start("_GamePlayScene1");
        var turret = Obj("Turret").transform;
        Run("wait 3");
        Assert.True(Vector3.Dot(turret.forward, (Obj("Player").transform.position - turret.position).normalized) > 0.95f);
        Run("send Turret StopLooking");
        // After StopLooking the facing must not change, even though the player moves to the other
        // side.
        var facing = turret.forward;
        Run("move Player 20 1 15", "wait 1");
        Assert.Equal(facing, turret.forward);
    }
}
