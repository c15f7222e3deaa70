/*
 * Hides the enemy children at start, and Proceed switches the wave from its intro to play.
 */
using UnityEngine;
   
public class WaveIntro : MonoBehaviour {
   
	// Use this for initialization
	public void Start () {
		setEnemies(false);
		}

	public void setEnemies(bool val)
	{
		foreach (Transform child in transform ) {
			if(child.gameObject.tag == "Enemy")
			{
				child.gameObject.SetActive(val);
			}
		}
	}

	public void setAllOtherFalse()
	{
		foreach (Transform child in transform ) {
			if(child.gameObject.tag != "Enemy")
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	public void Proceed()
	{
		// Order matters: intro children hide, the player and controls turn on above, then the
		// enemies appear.
		setAllOtherFalse ();
		transform.SendMessageUpwards ("SetOnlyPlayingObjects", true, SendMessageOptions.DontRequireReceiver);
		setEnemies (true);
	}

	// Update is called once per frame
	public void Update () {
	
	}
}
