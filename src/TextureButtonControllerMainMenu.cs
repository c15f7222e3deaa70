/*
 * A main-menu button whose ButtonName selects its action, drawn with an on/off pair of textures.
 * ButtonTextureFlag starts at 1, meaning on. Pressing shows the click texture for the current
 * state, and releasing flips both the flag and the texture, then runs the action. Actions send
 * messages by name to the sound controller held by the MainMenuScript found at Start, and the play
 * button swaps the main menu for the level menu.
 */
using System;
using UnityEngine;


[Serializable]
public class TextureButtonControllerMainMenu : MonoBehaviour
{
    public GUITexture BtnGuiTexture;
    public string ButtonName = string.Empty;
    public Texture2D onNorml;
    public Texture2D onClick;
    [NonSerialized]
    [HideInInspector]
    public int ButtonTextureFlag = 1;
    private MainMenuScript MainMenuScriptRef;
    public Texture2D offNorml;
    public Texture2D offClick;
    public GameObject LevelMenu;
    public GameObject MainMenu;

    public virtual void Awake()
    {
        ButtonTextureFlag = 1;
        // Sets the component's own guiTexture, not the BtnGuiTexture field.
        if (ButtonTextureFlag == 1) guiTexture.texture = onNorml;
        else guiTexture.texture = offNorml;
    }

    public virtual void Start()
    {
        // FindObjectOfType returns null when no MainMenuScript exists, and every action below
        // would then throw.
        MainMenuScriptRef = 
            (MainMenuScript) 
                FindObjectOfType(typeof(MainMenuScript));
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        if (ButtonTextureFlag == 1) guiTexture.texture = onClick;
        else guiTexture.texture = offClick;
    }

    public virtual void OnMouseUp()
    {
        // Every button flips its flag on release whatever its action, so each press alternates
        // between the on and off textures.
        if (ButtonTextureFlag == 0)
        {
            guiTexture.texture = onNorml;
            ButtonTextureFlag = 1;
        }
        else
        {
            guiTexture.texture = offNorml;
            ButtonTextureFlag = 0;
        }
        ActionForButton();
    }

    public virtual void ActionForButton()
    {
        if (ButtonName.Equals("PlayButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            MainMenu.SetActive(false);
            LevelMenu.SetActive(true);
        }
        else if (ButtonName.Equals("VolumeButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            // Branches on the saved state before messaging: a nonzero MusicState mutes all sounds,
            // and zero unmutes them.
            if (PlayerPrefs.GetInt("MusicState") != 0) 
                MainMenuScriptRef.soundController.SendMessage("MuteAllSounds");
            else 
                MainMenuScriptRef.soundController.SendMessage("UnMuteAllSounds");
        }
        else if (ButtonName.Equals("MusicButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
            // A nonzero BgMusicState stops the music; zero starts the menu background music.
            if (PlayerPrefs.GetInt("BgMusicState") != 0)
                MainMenuScriptRef.soundController.SendMessage("StopMusic");
            else 
                MainMenuScriptRef.soundController.SendMessage("SetMenuBgMusic");
        }
        else if (ButtonName.Equals("RateButton"))
        {
            // Rate and More only play the click sound here.
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
        }
        else if (ButtonName.Equals("MoreButton"))
        {
            MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
        }
    }
}
