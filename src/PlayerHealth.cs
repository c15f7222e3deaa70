/*
 * Keeps player health in a static shared across instances, lowers it in Damage with sound and
 * blood effects, and restores it in Medicine by stored level. Update redraws the health bar from
 * the tens digit every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerHealth : MonoBehaviour
{
	[System.NonSerialized]
	[HideInInspector]
	public static float health = 100;
	public GameObject healthBar;
	public Texture[] healthBarList;
	public GameObject bloodSplash;
	public bool showBloodSplash;
	public GameObject bloodScreen;
	public bool showBloodScreen;
	public AudioClip BulletShot;
    public AudioClip PlayerDieSound;

	// Use this for initialization
	public void Start()
	{
		this.healthBar.GetComponent<GUITexture>().texture = this.healthBarList[9];
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (PlayerHealth.health > 0)
			ChangeHealthbarImage();
		else
			this.healthBar.GetComponent<GUITexture>().texture = this.healthBarList[0];
	}

	public void  ChangeHealthbarImage()
	{
			string healthTens = health.ToString();
			// Dropping the last digit gives the tens: 75 → "7" → index 7, 100 → "10" → index 10,
			// and 5 → "" → "0".
			healthTens = healthTens.Remove(healthTens.Length - 1);
			if (healthTens.Length == 0)
				healthTens = "0";
			this.healthBar.GetComponent<GUITexture>().texture = this.healthBarList[int.Parse(healthTens)];
	}

	public void  Damage(int damageAmount)
	{
		health -= damageAmount;
        this.audio.clip = this.BulletShot;
        this.audio.Play();
        StartCoroutine(BloodSplash());
        if (health < 5)
        {
            this.audio.clip = this.PlayerDieSound;
            this.audio.Play();
        }
		if (health < 0) {
			PlayerDie ();
		}
	}

    public void Medicine()
    {
        // Levels 1 to 4 heal to 100, 75, 50 and 25; any other stored level leaves health
        // unchanged.
        if (PlayerPrefs.GetInt("PlayerLevel") == 1)
        {
            health = 100;
        }
        else if (PlayerPrefs.GetInt("PlayerLevel") == 2)
        {
            health = 75;
        }
        else if (PlayerPrefs.GetInt("PlayerLevel") == 3)
        {
            health = 50;
        }
        else if (PlayerPrefs.GetInt("PlayerLevel") == 4)
        {
            health = 25;
        }

    }

	/// <summary>
	/// The splash and the screen effect run one after the other, about two seconds in all.
	/// </summary>
	public IEnumerator BloodSplash()
	{
		if (showBloodSplash) {

			bloodSplash.SetActive (true);
			yield return new WaitForSeconds (1.5f);
			bloodSplash.SetActive (false);

		}
		if (showBloodScreen) {

			bloodScreen.SetActive (true);
			yield return new WaitForSeconds (.5f);
			bloodScreen.SetActive (false);

		}

	}

	public void PlayerDie(){}
}
