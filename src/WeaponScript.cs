using UnityEngine;

public class WeaponScript : MonoBehaviour {
	[System.NonSerialized]
	public static bool firePressed;
	[System.NonSerialized]
	public static bool aimPressed;
	[HideInInspector]
	public bool aimed;

	/// <summary>
	/// The active weapon follows the zoom button and fires one shot for each press of Fire:
	/// a ray along its facing, and what it hits is told that it was shot.
	/// </summary>
	public void Update () {
		aimed = aimPressed;
		if (firePressed) {
			firePressed = false;
			RaycastHit hit;
			if (Physics.Raycast (transform.position, transform.forward, out hit, 1000, -1))
				hit.transform.SendMessageUpwards ("EnemyDied", false, SendMessageOptions.DontRequireReceiver);
		}
	}
}
