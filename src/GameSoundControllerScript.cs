using UnityEngine;

/// <summary>
/// Button sound and background music. "MusicState" keeps all sound on (1) or off (0),
/// "BgMusicState" the music; both are on at a fresh start.
/// </summary>
public class GameSoundControllerScript : MonoBehaviour
{
	public AudioSource ButtonSound;
	public AudioSource BgMusic;
	public AudioClip MenuBgMusic;
	public AudioClip GamePlayBgMusic;
	private static GameSoundControllerScript Instance;

	/// <summary>
	/// The controller kept from gameplay gives way to the one of the scene now loaded.
	/// </summary>
	public virtual void Awake()
	{
		if (Instance)
			Destroy(Instance.gameObject);
		Instance = this;
		if (!PlayerPrefs.HasKey("MusicState"))
			PlayerPrefs.SetInt("MusicState", 1);
		if (!PlayerPrefs.HasKey("BgMusicState"))
			PlayerPrefs.SetInt("BgMusicState", 1);
		AudioListener.volume = PlayerPrefs.GetInt("MusicState");
		if (PlayerPrefs.GetInt("BgMusicState") != 0)
			SetMenuBgMusic();
	}

	public virtual void PlayButtonSound()
	{
		ButtonSound.Play();
	}

	public virtual void MuteAllSounds()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("MusicState", 0);
	}

	public virtual void UnMuteAllSounds()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("MusicState", 1);
	}

	public virtual void StopMusic()
	{
		BgMusic.Stop();
		PlayerPrefs.SetInt("BgMusicState", 0);
	}

	public virtual void SetMenuBgMusic()
	{
		BgMusic.clip = MenuBgMusic;
		BgMusic.Play();
		PlayerPrefs.SetInt("BgMusicState", 1);
	}

	/// <summary>
	/// Called just before the gameplay scene loads: the controller and its music live on.
	/// </summary>
	public virtual void SetGamePlayBgMusic()
	{
		DontDestroyOnLoad(gameObject);
		BgMusic.clip = GamePlayBgMusic;
		BgMusic.Play();
	}
}
