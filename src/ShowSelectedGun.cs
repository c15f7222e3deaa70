/*
 * Each frame, shows the picture of the weapon at WeaponManager's index 0, 1 or 2 and sets that
 * picture's scale; any other index leaves the display as it was.
 */
using UnityEngine;

public class ShowSelectedGun : MonoBehaviour {
	
	private WeaponManager weaponManager;
	public GameObject GunDisplay;
	public Texture Weapon0, Weapon1, Weapon2;
	private Texture currentWeapon;
	
	private float fixSize;
	public void Awake()
	{
		weaponManager = GameObject.FindWithTag("WeaponManager").GetComponent<WeaponManager>();
	}
	
	
	
	public void Start()
	{
		// Integer division runs before the float conversion: a width of 1920 gives 640, then 6.
		fixSize = (Screen.width/3)/100;
	}

	public void Update () {
		if (weaponManager.index == 0) {

			this.GunDisplay.GetComponent<GUITexture>().texture = this.Weapon0;

            this.GunDisplay.gameObject.transform.localScale = new Vector3(0.04573914f, 0.04009885f, 1.590164f);

		}
		if (weaponManager.index == 1) {
			this.GunDisplay.GetComponent<GUITexture>().texture = this.Weapon1;
            this.GunDisplay.gameObject.transform.localScale = new Vector3(0.06198259f, 0.04009885f, 1.590164f);
		}
		if (weaponManager.index == 2) {
			this.GunDisplay.GetComponent<GUITexture>().texture = this.Weapon2;
            this.GunDisplay.gameObject.transform.localScale = new Vector3(0.06051688f, 0.04009885f, 1.590164f);
		}
	}
}
