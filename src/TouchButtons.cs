/*
 * Handles an on-screen button by mouse or touch: a held touch shows the pressed texture, and a
 * release runs the action. Fire sets WeaponScript.firePressed, and its first press also starts the
 * wave timer; Change sets WeaponManager.changePressed.
 */
using UnityEngine;
 
public class TouchButtons : MonoBehaviour
{
	public WaveManagerByCalbetix WaveManagerRef;
	private bool Once = true;
	public string btn_type;
	public Texture2D OnNorml;
	public Texture2D OnClick;

	private Enemy EnemyScriptRef;
 
	public void Start()
	{
	}

	public void OnMouseDown()
	{
		guiTexture.texture = OnClick;
	}
	
	public void OnMouseUp()
	{
		guiTexture.texture = OnNorml;
		ActionContorlSinglePress();
	}
 
	public void Update()
	{
		if (Input.touches.Length <= 0) {
			return;
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				// Only touches inside the button's texture count, and each ended touch runs the
				// action.
				if (guiTexture.HitTest (Input.GetTouch (i).position)) {
					
					if (Input.GetTouch (i).phase == TouchPhase.Stationary) {
						guiTexture.texture = OnClick;

					}
					
					if (Input.GetTouch(i).phase == TouchPhase.Ended) {

						guiTexture.texture = OnNorml;
						ActionContorlSinglePress();
					
					}
					
					
				}

			}
			
		}
		
	}
	
	public void ActionContorlOnLongPress()
	{
		if (btn_type == "Fire") {
			if (Once) {
				WaveManagerRef.StartTime = true;
				WaveManagerRef.Once = true;
				Once = false;
			}
			
			WeaponScript.firePressed = true;
		}
		if (btn_type == "Change")
			WeaponManager.changePressed = true;
		
		
	}
	
	public void ActionContorlSinglePress()
	{
		if (btn_type == "Fire") {
			// Once turns false after the first Fire press, so this button starts the wave timer
			// only once.
			if (Once) {
				WaveManagerRef.StartTime = true;
				WaveManagerRef.Once = true;
				Once = false;
			}
			
			WeaponScript.firePressed = true;
		}
		
		if (btn_type == "Change")
			WeaponManager.changePressed = true;
	}
}
