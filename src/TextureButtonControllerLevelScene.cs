/*
 * Handles the level-select buttons, where each instance is set up by ButtonName as a level, play
 * or back button. Selecting a level shows its description texture. If that level is unlocked in
 * PlayerPrefs, the button writes the level number, player damage and enemy bullet spread, then
 * enables the shared play button. For a locked level it renames the play button to False and shows
 * its clicked texture. The play button loads the gameplay scene for the stored level, and the
 * static CanPlay flag carries the selection from a level button to the play button.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TextureButtonControllerLevelScene : MonoBehaviour
{
    public GUITexture ButtonTextureRef;
    public string ButtonName = string.Empty;
    public Texture ButtonNormal;
    public Texture ButtonClicked;
    public GUITexture Description;
    public Texture LockTexture;
    public Texture[] DescriptionTextArray;
    [NonSerialized]
    private static bool CanPlay;
    public GameObject MainMenu;
    public GameObject LevelMenu;
    private GameSoundControllerScript soundController;
    /// <summary>
    /// The play button's own controller, whose ButtonName a level button rewrites to PlayButton or
    /// False to enable or disable it.
    /// </summary>
    public TextureButtonControllerLevelScene PlayButtonTextureController;
    public GUITexture PlayButton;
    public GameObject loading;

    public virtual void Start()
    {
        soundController = 
            (GameSoundControllerScript) 
                FindObjectOfType(typeof(GameSoundControllerScript));
        // Level1 is always playable, so its button seeds the defaults at scene start: level 1,
        // damage 2, spread 0.03 and the first description.
        if (ButtonName.Equals("Level1"))
        {
            PlayerPrefs.SetInt("PlayerLevel", 1);
            PlayerPrefs.SetInt("PlayerDamage", 2);
            PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.03f);
            Description.texture = DescriptionTextArray[0];
        }
        
        // Levels 2 to 4 show the lock texture until their Level2Unlocked, Level3Unlocked or
        // Level4Unlocked key exists; only the key's presence is checked, not its value.
        if (!PlayerPrefs.HasKey("Level2Unlocked") && ButtonName.Equals("Level2")) 
            ButtonTextureRef.texture = LockTexture;
        else if (!PlayerPrefs.HasKey("Level3Unlocked") && ButtonName.Equals("Level3")) 
            ButtonTextureRef.texture = LockTexture;
        else if (!PlayerPrefs.HasKey("Level4Unlocked") && ButtonName.Equals("Level4")) 
            ButtonTextureRef.texture = LockTexture;
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        // A play button renamed False plays no click sound.
        if (!ButtonName.Equals("False")) 
            soundController.SendMessage("PlayButtonSound");
        
        // Locked buttons keep the lock texture instead of switching to the clicked one.
        if (!ButtonTextureRef.texture.Equals(LockTexture)) 
            ButtonTextureRef.texture = ButtonClicked;
    }

    public virtual void OnMouseUp()
    {
        if (!ButtonName.Equals("False"))
            if (!ButtonTextureRef.texture.Equals(LockTexture))
                ButtonTextureRef.texture = ButtonNormal;
        // Runs even for locked or disabled buttons, because ActionOnButtonPress decides what
        // applies to each one.
        ActionOnButtonPress();
    }

    public virtual void ActionOnButtonPress()
    {
        if (ButtonName.Equals("Level1"))
        {
            PlayerPrefs.SetInt("PlayerDamage", 2);
            // Renames the play button back to PlayButton in case an earlier locked selection had
            // renamed it False.
            PlayButtonTextureController.ButtonName = "PlayButton";
            PlayButton.texture = PlayButtonTextureController.ButtonNormal;
            Description.texture = DescriptionTextArray[0];
            CanPlay = true;
            PlayerPrefs.SetInt("PlayerLevel", 1);
            PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.03f);
        }    
        else if (ButtonName.Equals("Level2"))
        {
            Description.texture = DescriptionTextArray[1];
            if (PlayerPrefs.HasKey("Level2Unlocked"))
            {
                // Higher levels raise player damage (2, 5, 10, 20) and narrow the enemy bullet
                // spread (0.03, 0.03, 0.01, 0.00).
                PlayerPrefs.SetInt("PlayerDamage", 5);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 2);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.03f);
            }
            else
            {
                // Under the name False the play button plays no sound and matches no branch here,
                // so clicking it does nothing.
                PlayButtonTextureController.ButtonName = "False";
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        }
        else if (ButtonName.Equals("Level3"))
        {
            Description.texture = DescriptionTextArray[2];
            if (PlayerPrefs.HasKey("Level3Unlocked"))
            {
                PlayerPrefs.SetInt("PlayerDamage", 10);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 3);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.01f);
            }
            else
            {
                PlayButtonTextureController.ButtonName = "False";
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        }
        else if (ButtonName.Equals("Level4"))
        {
            Description.texture = DescriptionTextArray[3];
            if (PlayerPrefs.HasKey("Level4Unlocked"))
            {
                PlayerPrefs.SetInt("PlayerDamage", 20);
                PlayButtonTextureController.ButtonName = "PlayButton";
                PlayButton.texture = PlayButtonTextureController.ButtonNormal;
                PlayerPrefs.SetInt("PlayerLevel", 4);
                CanPlay = true;
                PlayerPrefs.SetFloat("EnemyBulletRandomRange", 0.00f);
            }
            else
            {
                PlayButtonTextureController.ButtonName = "False";
                PlayButton.texture = PlayButtonTextureController.ButtonClicked;
            }
        }
        else if (ButtonName.Equals("PlayButton"))
        {
            // Level 1 needs no prior selection, so a fresh start can play without touching a level
            // button. CanPlay is cleared so that a later visit to this scene needs a new choice.
            if (CanPlay || PlayerPrefs.GetInt("PlayerLevel") == 1)
            {
                
                // GameObject.Find returns null when no object has this name, so the scene must
                // contain it or this line throws.
                GameObject.Find("AdMobNorreRixController").SendMessage("HideAdmobBanner");
                CanPlay = false;
                loading.SetActive(true);
                // The gameplay music is switched only when the saved BgMusicState is nonzero.
                if (PlayerPrefs.GetInt("BgMusicState") != 0) 
                    soundController.SetGamePlayBgMusic();
                // Level 4 uses its own scene; other levels append the number to the name, e.g.
                // level 2 loads _GamePlayScene2.
                if (PlayerPrefs.GetInt("PlayerLevel") == 4) 
                    Application.LoadLevel("_GamePlaySceneNightMode");
                else
                    Application.LoadLevel(RuntimeServices.op_Addition("_GamePlayScene", PlayerPrefs.GetInt("PlayerLevel")));
            }
        }
        else if (ButtonName.Equals("BackButton"))
        {
            // Back hides the level menu and shows the main menu again.
            LevelMenu.SetActive(false);
            MainMenu.SetActive(true);
        }
    }
}
