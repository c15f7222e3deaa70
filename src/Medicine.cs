/*
 * Heals the player when a Player-tagged collider enters this trigger, then destroys the pickup.
 */
using UnityEngine;

public class Medicine : MonoBehaviour {
	private GameObject player;
	// Use this for initialization
	public void Start () {
		player = GameObject.FindWithTag ("Player");
	}

	public void OnTriggerEnter(Collider other)
	{ 
		if (other.gameObject.tag == "Player") { 
			other.gameObject.GetComponent<PlayerHealth>().Medicine();
			Destroy(this.gameObject);
		}
	}
}
