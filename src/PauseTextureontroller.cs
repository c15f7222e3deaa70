/*
 * A pause button. A press shows the click texture for the current state. A release flips the
 * static Pause, which every reader shares, and sets Time.timeScale to 0 or 1. Awake clears it
 * again.
 */
using UnityEngine;

public class PauseTextureontroller : MonoBehaviour {
	public Texture2D onNorml;
	public Texture2D onClick;
	public Texture2D offNorml;
	public Texture2D offClick;
	[System.NonSerialized]
	[HideInInspector]
	public static bool Pause;

	public void Awake()
	{
		Pause = false;
		guiTexture.texture = onNorml;
	}

	public void OnMouseDown()
	{
		if (!Pause)
			guiTexture.texture = onClick;
		else guiTexture.texture = offClick;
	}

	/// <summary>
	/// A release toggles the pause and freezes or restarts time.
	/// </summary>
	public void OnMouseUp()
	{
		Pause = !Pause;
		if (!Pause)
		{
			guiTexture.texture = onNorml;
			Time.timeScale = 1;
		}
		else
		{
			guiTexture.texture = offNorml;
			Time.timeScale = 0;
		}
	}
}
