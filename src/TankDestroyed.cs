/*
 * Gives both tank body parts the destroyed material when Enemy explodes the tank.
 */
using UnityEngine;

public class TankDestroyed : MonoBehaviour {
	public GameObject body_1;
	public GameObject body_2;
	public Material mat;

	public void ChangeMaterial()
	{
		body_1.renderer.material = mat;
		body_2.renderer.material = mat;
	}
}
