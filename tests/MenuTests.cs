/*
 * These tests click through the main and level menus of "_LiveScene". They check button images,
 * clip names returned by Run, PlayerPrefs, AudioListener volume, banner requests and the scene
 * that loads. Where a test sets PlayerPrefs and then calls Host.Start, the rebuilt menu reads
 * those values, as the later assertions show.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void PlayClicksAndSwapsToTheLevelMenu()
    {
        Start("_LiveScene");
        // Pressing only swaps the image. The click sound and the switch of menus come on release.
        Run("send PlayButton OnMouseDown");
        Assert.Equal("onClick", Image("PlayButton"));
        Assert.Contains("ButtonClick", Run("send PlayButton OnMouseUp"));
        Assert.Equal("offNorml", Image("PlayButton"));
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("LevelMenu"));
    }

    [Fact]
    public void VolumeButtonMutesThenUnmutes()
    {
        Start("_LiveScene");
        Run("click PlayButton", "click Back");
        Assert.Contains("ButtonClick", Run("click VolumeButton"));
        // Muting writes MusicState 0 and sets the global volume to 0. A second click writes 1 and
        // sets the volume back to 1.
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("MusicState"), AudioListener.volume));
        Assert.Equal("offNorml", Image("VolumeButton"));
        Run("click VolumeButton");
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("MusicState"), AudioListener.volume));
    }

    [Fact]
    public void MusicButtonStopsThenPlaysTheMenuMusic()
    {
        Start("_LiveScene");
        var music = Obj("GameSoundController").GetComponent<GameSoundControllerScript>().BgMusic;
        Assert.True(music.isPlaying);
        Run("click MusicButton");
        // Stopping stops the source itself, and starting again plays MenuBgMusic.
        Assert.Equal((0, false), (PlayerPrefs.GetInt("BgMusicState"), music.isPlaying));
        Assert.Contains("MenuBgMusic", Run("click MusicButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("BgMusicState"));
    }

    [Fact]
    public void RateAndMoreClick()
    {
        Start("_LiveScene");
        Assert.Equal(new[] { "ButtonClick", "ButtonClick" }, Run("click RateButton", "click MoreButton"));
    }

    [Fact]
    public void SecondVolumeButtonFlipsItsFlagAndKeepsItComingBackFromGameplay()
    {
        Start("_LiveScene");
        Assert.Equal("onNorml", Image("VolumeButton1"));
        Assert.Contains("ButtonClick", Run("click VolumeButton1"));
        Assert.Equal("offNorml", Image("VolumeButton1"));
        // This button flips its own flag and MusicState together. Started again with
        // ControlFromGamePlay at 1, the menu shows the muted image, since the flag is kept.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("VolumeButtonTextureFlag"), PlayerPrefs.GetInt("MusicState")));
        PlayerPrefs.SetInt("ControlFromGamePlay", 1);
        Host.Start("_LiveScene");
        Assert.Equal("offNorml", Image("VolumeButton1"));
    }

    [Fact]
    public void Level1IsAlwaysPlayable()
    {
        Start("_LiveScene");
        Run("click PlayButton", "click Level1");
        // Level 1 writes PlayerLevel 1, a damage of 2 and a bullet spread of 0.03.
        Assert.Equal((1, 2, 0.03f), (PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("PlayerDamage"), PlayerPrefs.GetFloat("EnemyBulletRandomRange")));
        Assert.Equal("ButtonNormal", Image("Play"));
    }

    [Fact]
    public void LockedLevelShowsLockAndDisablesPlayUntilUnlocked()
    {
        Start("_LiveScene");
        Run("click PlayButton");
        Assert.Equal("LockTexture", Image("Level2"));
        // A locked level shows its description, but Play loads nothing and the scene stays
        // "_LiveScene".
        Run("click Level2", "click Play");
        Assert.Equal("Level2Description", Image("Description"));
        Assert.Equal("_LiveScene", Application.loadedLevelName);

        PlayerPrefs.SetInt("Level2Unlocked", 1);
        Host.Start("_LiveScene");
        Run("click PlayButton", "click Level2");
        Assert.Equal("ButtonNormal", Image("Level2"));
        // Once unlocked, Level 2 shows the normal button and writes PlayerLevel 2 and a damage of
        // 5.
        Assert.Equal((2, 5), (PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("PlayerDamage")));
    }

    [Fact]
    public void PlayHidesTheBannerAndLoadsTheChosenLevelWithGameplayMusic()
    {
        Start("_LiveScene");
        var ads = Obj("AdMobNorreRixController").GetComponent<AdMobNorreRixController>();
        var loading = Obj("Loading");
        Assert.Contains("GamePlayBgMusic", Run("click PlayButton", "click Play"));
        Assert.Equal(new[] { "HideAdmobBanner" }, ads.asked);
        Assert.True(loading.activeSelf);
        Assert.Equal("_GamePlayScene1", Application.loadedLevelName);

        PlayerPrefs.SetInt("Level4Unlocked", 1);
        Host.Start("_LiveScene");
        // Level 4 writes a damage of 20 and loads the night scene.
        Run("click PlayButton", "click Level4", "click Play");
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerDamage"));
        Assert.Equal("_GamePlaySceneNightMode", Application.loadedLevelName);

        Host.Start("_LiveScene");
        // With no level chosen, Play uses Level 1's values and scene, even after Level 4 was
        // played before.
        Run("click PlayButton", "click Play");
        Assert.Equal((2, 0.03f), (PlayerPrefs.GetInt("PlayerDamage"), PlayerPrefs.GetFloat("EnemyBulletRandomRange")));
        Assert.Equal("_GamePlayScene1", Application.loadedLevelName);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Start("_LiveScene");
        Run("click PlayButton", "click Back");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("LevelMenu"));
    }
}
