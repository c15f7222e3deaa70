/*
 * Makes a GUI texture act as a crouch toggle and passes the state to the player's FPSinput.
 * Pressing the button shows a click image. Releasing it flips the shared static flag, shows the
 * matching normal image and calls ActionForButton.
 */
using UnityEngine;
[System.Serializable]
public class CrouchScript : MonoBehaviour 
{
	public GUITexture BtnGuiTexture; 
	public Texture2D onNorml;       	 
	public Texture2D onClick;
	public Texture2D offNorml;
	public Texture2D offClick;
	[System.NonSerialized]
	[HideInInspector]
	public static int CrouchTextureFlag = 1;				
	[HideInInspector]
	public FPSinput PlayerFPSInput;
	public virtual void  Awake ()
	{
		PlayerFPSInput = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSinput>();
		// Reset on each Awake because a static field can keep its value across scene loads, so the
		// else branch below never runs here.
		CrouchTextureFlag = 1;
		if (CrouchTextureFlag == 1)
		{
			this.guiTexture.texture = this.onNorml;
		}
		else
		{
			this.guiTexture.texture = this.offNorml;
		}
	}

	public virtual void  OnMouseDown ()
	{
		if (CrouchTextureFlag == 1)
		{
			this.guiTexture.texture = this.onClick; // colorChange
		}
		else
		{
			this.guiTexture.texture = this.offClick; // colorChange
		}
	}

	public virtual void  OnMouseUp ()
	{
		if (CrouchTextureFlag == 0)
		{
			this.guiTexture.texture = this.onNorml; // ChangeToUnclick
			CrouchTextureFlag = 1;
		}
		else
		{
			this.guiTexture.texture = this.offNorml; // ChangeToUnclick
			CrouchTextureFlag = 0;
		}
		ActionForButton();
	}

	public virtual void  ActionForButton ()
	{
		// Example: after the first release the flag goes from 1 to 0, so IsCrouch becomes true.
		PlayerFPSInput.IsCrouch = CrouchTextureFlag == 0;
	}
}
