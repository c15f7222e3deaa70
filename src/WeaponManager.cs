using UnityEngine;

public class WeaponManager : MonoBehaviour {
	public GameObject[] Weapons;
	[HideInInspector]
	public int index;
	[System.NonSerialized]
	public static bool changePressed;

	/// <summary>
	/// The button flags are static, so a new level starts with them cleared.
	/// </summary>
	public void Awake () {
		changePressed = false;
		WeaponScript.firePressed = false;
		WeaponScript.aimPressed = false;
	}

	public void Start () {
		SelectWeapon ();
	}

	public void Update () {
		if (changePressed) {
			changePressed = false;
			index = (index + 1) % Weapons.Length;
			SelectWeapon ();
		}
	}

	public void SelectWeapon () {
		for (int i = 0; i < Weapons.Length; i++)
			Weapons[i].SetActive (i == index);
	}
}
