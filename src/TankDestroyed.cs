using UnityEngine;

public class TankDestroyed : MonoBehaviour {
	public GameObject body_1;
	public GameObject body_2;
	public Material mat;

	public void Main(){}
}
