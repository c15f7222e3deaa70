using UnityEngine;
[AddComponentMenu("FPS system/Weapon System/SniperScope")]
public class SniperScope : MonoBehaviour {
	    public Texture2D scopeTexture;
	    public GameObject[] objectsToDeactivate;
	    private WeaponScript weapScript;
		
		/// <summary>
		/// WeaponScript must sit on this same GameObject.
		/// </summary>
		void  Awake (){weapScript = this.gameObject.GetComponent<WeaponScript>();
		}
		
	
	    /// <summary>
	    /// The scope is the full screen height, 1.35 times as wide, and centred; at 1920x1080 it is
	    /// 1458 wide from x 231. The toggles run on every OnGUI call, not once per change.
	    /// </summary>
	    void  OnGUI (){
			// if scoped
	        if (weapScript.aimed) {
				//draw scope texture
	            GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height * 1.35f / 2), Screen.height / 2 - Screen.height / 2, Screen.height * 1.35f, Screen.height), scopeTexture);
				//for each object that must be deactivated while scoped (e.g. reticle)
	            for (int i = 0; i < objectsToDeactivate.Length; i++) {
				//deactivate
	                objectsToDeactivate[i].SetActiveRecursively(false);
	            }
	         }
			 
		//if not scoped
	        else {
					//for each object to deactivate
	            for (int i = 0; i < objectsToDeactivate.Length; i++) {
					//reactivate them
	                objectsToDeactivate[i].SetActiveRecursively(true);
	            }
	        }
		}
}
