/*
 * Drives a GUI texture button: pressing swaps in the clicked texture, and releasing restores the
 * normal one and starts a coroutine that acts on the ButtonName string. MainMenu and Replay reset
 * the time scale and the shared player health to 100, wait two seconds, then load a scene. Exit
 * quits the application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class TextureButtonController : MonoBehaviour
{
    public GameObject GameOverMenu;
    public GUITexture ButtonTextureRef;
    public string ButtonName = string.Empty;
    public Texture ButtonNormal;
    public Texture ButtonClicked;
    public WaveManagerByCalbetix WaveManagerRef;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        ButtonTextureRef.texture = ButtonClicked;
    }

    public virtual void OnMouseUp()
    {
        ButtonTextureRef.texture = ButtonNormal;
        StartCoroutine(ActionOnButtonPress());
    }

    public virtual IEnumerator ActionOnButtonPress()
    {
        if (ButtonName.Equals("MainMenu"))
        {
            // Time scale is restored before the wait because WaitForSeconds uses scaled time and
            // would never finish while the scale is zero.
            Time.timeScale = 1;
            PlayerHealth.health = 100;
            yield return new WaitForSeconds(2);
            // A value of 1 stops the volume button's Awake on the menu scene from resetting the
            // saved volume state to on.
            PlayerPrefs.SetInt("ControlFromGamePlay", 1);
            Application.LoadLevel("_LiveScene");
        }
        else if (ButtonName.Equals("Replay"))
        {
            PauseTextureontroller.Pause = false;
            Time.timeScale = 1;
            PlayerHealth.health = 100;
            yield return new WaitForSeconds(2);
            // Reloads whichever scene is current, restarting the level from scratch.
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (ButtonName.Equals("Exit"))
        {
            Application.Quit();
        }
    }
}
