/*
 * A volume toggle button that keeps its on/off state in the VolumeButtonTextureFlag PlayerPrefs
 * key, so the state survives scene loads. Awake resets the key to on unless ControlFromGamePlay is
 * set. Pressing shows the click texture for the current state. Releasing flips the key and the
 * texture, then asks the sound controller to play a click and to mute or unmute according to
 * MusicState.
 */
using System;
using UnityEngine;


[Serializable]
public class VolumeButtonControllerMainMenu1 : MonoBehaviour
{
    public GUITexture BtnGuiTexture;
    public Texture2D onNorml;
    public Texture2D onClick;
    public Texture2D offNorml;
    public Texture2D offClick;
    private GameSoundControllerScript GameSoundController;

    public virtual void Awake()
    {
        // ControlFromGamePlay is set to 1 when the game returns from gameplay, and in that case
        // the saved state is kept.
        if (PlayerPrefs.GetInt("ControlFromGamePlay") == 0) 
            PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1);
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0) 
            guiTexture.texture = onNorml;
        else 
            guiTexture.texture = offNorml;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The controller is looked up again every frame, so the reference is set before any
        // release handler uses it.
        GameSoundController = 
            (GameSoundControllerScript) 
                FindObjectOfType(typeof(GameSoundControllerScript));
    }

    public virtual void OnMouseDown()
    {
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0)
            guiTexture.texture = onClick;
        else
            guiTexture.texture = offClick;
    }

    public virtual void OnMouseUp()
    {
        if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") == 0)
        {
            guiTexture.texture = onNorml;
            PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1);
        }
        else
        {
            guiTexture.texture = offNorml;
            PlayerPrefs.SetInt("VolumeButtonTextureFlag", 0);
        }
        GameSoundController.SendMessage("PlayButtonSound");
        // Mute or unmute follows MusicState, not the flag that was just flipped.
        if (PlayerPrefs.GetInt("MusicState") != 0) 
            GameSoundController.SendMessage("MuteAllSounds");
        else 
            GameSoundController.SendMessage("UnMuteAllSounds");
    }
}
