/*
 * Toggles aiming from a two-state button: press shows the clicked texture for the current state,
 * and release flips the shared zoomFlag, swaps the texture and flips WeaponScript.aimPressed.
 */
using UnityEngine;

public class GamePlayZoomController : MonoBehaviour {
	public string btn_type;

	public GUITexture BtnGuiTexture;
	public Texture2D onNorml;
	public Texture2D onClick;
	public Texture2D offNorml;
	public Texture2D offClick;
	[System.NonSerialized]
	[HideInInspector]
	 public static int zoomFlag=1;
	public void Awake()
	{
		zoomFlag = 1;
		if(zoomFlag==1)
			guiTexture.texture = onNorml;
		else guiTexture.texture = offNorml;
		
	}
	public void  OnReloadingAmmo() {

		if(zoomFlag==1)
			guiTexture.texture = onClick;
		else guiTexture.texture = offClick;
	}
	
	public  void OnMouseDown() {
		if(zoomFlag==1)
			guiTexture.texture = onClick;
		else guiTexture.texture = offClick;
	}
	
	
	
	public void  OnMouseUp() {
		if(zoomFlag==0)
		{	
		guiTexture.texture = onNorml;
		zoomFlag=1;
		}
		else
		{
			guiTexture.texture=offNorml;
		zoomFlag=0;
		}
		action_perform_on_btns();
	}
	
	public void  action_perform_on_btns() {
  		if (btn_type == "Zoom") {
            WeaponScript.aimPressed = !WeaponScript.aimPressed;
		}
	}
}
