/*
 * Runs an enemy's health, shooting and death, with animation handled by EnemyAnimationController
 * and line-of-sight checks by EnemyRaycaster. EnemyRaycaster sends ApplyAnimation and
 * ShootingAvailable messages up the hierarchy, and Enemy's Update then fires on a countdown while
 * shooting is allowed and the game is not paused. Two EnemyDied calls kill, and Update then starts
 * Die once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour
{
	/// <summary>
	/// Starts at 100 and loses 50 per EnemyDied call while above 50, so the second call kills: 100
	/// → 50 → 0.
	/// </summary>
	private int EnemyHealth=100;
	private bool isEnemyAlive=true;

	[HideInInspector]
	public bool isShootingAvailable;

	/// <summary>
	/// Seconds between shots; it reloads the countdown in time, so 1 gives about one bullet per
	/// second while shooting is allowed.
	/// </summary>
	public int shootingRate=1;
	private float time;
	public float dieInTime;

	[HideInInspector]
	public Transform playerPosition;

	public Sprite[] SpriteImage;

	public GameObject EnemyHealthBar;

    [System.NonSerialized]
    public static bool doNothing=false;
    
    public GameObject bullet;
	public AudioClip DieSound;
	public AudioClip fireSound;
	public AudioClip BulletHitSound;

	public GameObject Muzzle;

    [HideInInspector]
    public EnemyAnimationController animController;
	
	public GameObject bloodSplash;
	public GameObject tankExplsoion;
	
	/// <summary>
	/// Set by EnemyDied on the killing hit and cleared at the start of Die, so Update starts Die
	/// only once.
	/// </summary>
	private bool CallDie = false;

	public void Awake()
	{
		animController = GetComponent<EnemyAnimationController> ();
	}

	// Use this for initialization
	public void Start ()
	{
		time = shootingRate;
		if (!playerPosition) //Protects against assigning player if someone manually assigns it
			playerPosition = GameObject.FindWithTag ("Player").transform;
	}
	
	public void Update ()
	{
		if (!PauseTextureontroller.Pause && !doNothing)
		{
			if (isShootingAvailable)
				Shooting();
		}

		// Health is exactly 50 only after the first hit, so this shows the half-health banner
		// until the kill clears the sprite.
		if (EnemyHealth == 50) {
			EnemyHealthBar.GetComponent<SpriteRenderer> ().sprite = SpriteImage [0];
		}
		if (!isEnemyAlive && CallDie)
			StartCoroutine(Die());

	}

	#region Framework dependant states codes
	/// <summary>
	/// Iteracts with animation controller according to state
	/// </summary>
	/// <param name="val">state</param>
	public void ApplyAnimation (string val)
	{
		// Skipped once isEnemyAlive is false, which is why EnemyDied plays Dying before it changes
		// that flag.
		if (isEnemyAlive) //Changing states of dying object is not allowed
			if (animController != null)
				StartCoroutine(animController.EnemyStateController(val));
	}
	/// <summary>
	/// For shooting only
	/// </summary>
	/// <param name="val">true => enemy will shoot, false => doesnot</param>
	public void ShootingAvailable(bool val)
	{
		isShootingAvailable = val;
	}

	#endregion

	#region Health Related Stuff

	/// <summary>
	/// Half Health = Change banner, Zero Health = Die
	/// </summary>
	/// <param name="val">playing Status, is Alive?</param>
	public void EnemyDied(bool val)
	{
         
		if (EnemyHealth > 50)
		{
           
            if (bloodSplash != null)
				StartCoroutine (BloodSplash ());

            audio.clip = BulletHitSound;
            audio.Play();

            EnemyHealth-=50;
		}
		else
		{
            

            audio.clip = DieSound;
            audio.Play();
			EnemyHealthBar.GetComponent<SpriteRenderer> ().sprite = null;
			EnemyHealth = 0;

			//Forcing play animation, for unforseen state change

			ApplyAnimation("Dying");

			// Set after the Dying animation call because ApplyAnimation ignores requests once the
			// enemy is not alive; Die runs only if val is false.
			isEnemyAlive = val;
			CallDie = true; 

		}
	}

	#endregion

	public void Shooting()
	{
		// Counts down by frame time, fires once the count drops below zero, then reloads it; with
		// shootingRate 1 at 60 frames per second, about 60 frames pass per shot.
		time -= Time.deltaTime;
		if (time < 0)
		{
			StartCoroutine(FireBullet());
			time =  shootingRate;
		}
	}

	public IEnumerator FireBullet()
	{
		Transform RayPoint = gameObject.transform.FindChild ("RayPoint");

		// Spawns the bullet one unit from RayPoint in the direction of the player, keeping
		// RayPoint's rotation.
		Instantiate (bullet, RayPoint.position + (playerPosition.position - RayPoint.position).normalized, RayPoint.rotation);

		audio.clip = fireSound;
		audio.Play ();

		Muzzle.SetActive (true);

		yield return new WaitForSeconds (.25f);

		Muzzle.SetActive (false);
	}

	public IEnumerator Die()
	{
        CallDie = false;

        // With a blood effect, the splash plays and a one second wait passes before the explosion
        // and destroy steps below.
        if (bloodSplash != null)
        {
            StartCoroutine(BloodSplash());
            yield return new WaitForSeconds(1);
            Destroy(gameObject, dieInTime);
        }
			

		if (tankExplsoion != null)
			ExplodeTank ();

		Destroy (gameObject, dieInTime);

        // Removes every active object tagged Enemybullet in the scene, not only this enemy's
        // bullets.
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Enemybullet");
        foreach (GameObject enemyBullet in bullets)
        {
            Destroy(enemyBullet);
        }
			
	}

    public IEnumerator BloodSplash()
    {
        // An already visible splash stays on for half a second before hiding; otherwise it is
        // shown, then hidden after half a second.
        if (bloodSplash.active)
        {
            yield return new WaitForSeconds(0.5f);

            bloodSplash.SetActive(false);
        }
        else
        {
            bloodSplash.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            bloodSplash.SetActive(false);
        }
    }

	public void ExplodeTank()
	{
		Instantiate(tankExplsoion,transform.position,transform.rotation);
		// Changing the tag drops the wreck from tag searches, such as WaveManager's count of
		// objects tagged Enemy.
		gameObject.tag = string.Empty;
		// Disabling this script and the child LookTowards stops the wreck from shooting and
		// turning; TankDestroyed then swaps its material.
		this.gameObject.GetComponent<Enemy>().enabled = false;
		this.gameObject.GetComponent<TankDestroyed>().ChangeMaterial();
		LookTowards looktowards = (LookTowards)this.gameObject.GetComponentInChildren(typeof(LookTowards));
		looktowards.StopLooking();
	
	}
}

/// <summary>
/// Plays the clip named for each state string; with isMoving, Firing first plays moveTo for 2.2
/// seconds and Idle plays moveBack for 2 seconds.
/// </summary>
[System.Serializable]
public class EnemyAnimationController : MonoBehaviour
{
	
	public Animation anim;
	
	public bool isOnStart;

	public string before;
	public string idle;
	public string firing;
	public string dying;
	public bool isMoving;
	public string moveTo;
	public string moveBack;
	public Vector3 intialPosition;
	public Vector3 targetPosition;
	private bool hasMove=false;
	private bool stopMoving=false;

	public string enemyState = "Idle";

	public void Awake ()
	{
	}

	// Use this for initialization
	public void Start ()
	{
		anim = GetComponent<Animation> ();

		if(isOnStart)
		{
			anim [before].wrapMode = WrapMode.Once;
			anim.Play(before);
		}
		else
			anim.Play(idle);
	}

	/// <summary>
	/// Forced Update from Rayhercast
	/// </summary>
	/// <param name="animationName">Animation name.</param>
	public void setAnimation(string animationName)
	{
		enemyState = animationName;
	}

	public IEnumerator EnemyStateController (string animName)
	{

		if (!isMoving) {
			if (animName == "Idle") {
				if (!isOnStart)
					anim.Play (idle);
			} 
			  else if (animName == "Firing") {
				anim.Play (firing);
			} else if (animName == "Dying") {
				anim.Play (dying);
			}
		} else {
			if (animName =="Idle")
			{
				if (!isOnStart)
                if(hasMove){
					anim.Play (moveBack);
					// Lerp runs once here, so it moves only a fraction of the way: at 60 frames
					// per second t is about 0.025, or 2.5 percent.
					transform.position = Vector3.Lerp (transform.position, intialPosition, Time.deltaTime * 1.5f);

					yield return new WaitForSeconds(2);

					anim.Play (idle);
					hasMove=false;
					stopMoving=false;
				}
				else {

					anim.Play (idle);
					stopMoving=false;
				}
			}
			else if (animName == "Firing")
			{
				// stopMoving turns true after the 2.2 second move, so later Firing calls play the
				// firing clip until an Idle call resets it.
				if(!stopMoving)
				{
					anim.Play (moveTo);
					transform.position = Vector3.Lerp (transform.position, targetPosition, Time.deltaTime * 1.5f);
					hasMove=true;

					yield return new WaitForSeconds(2.2f);

					stopMoving = true;
				}
				else anim.Play (firing);
			}

			else if (animName == "Dying") {
				anim.Play (dying);
			}
		}
	}
}

/// <summary>
/// While the target is within Range, turns toward it and casts a ray; out of range, it tells the
/// Enemy above to go idle and stop shooting.
/// </summary>
[System.Serializable]
public class EnemyRaycaster : MonoBehaviour
{
	public GameObject target;

	public int Range;
	public int layerMask;
	public bool isRayhit;

	public float speed = 50f;

	public  RaycastHit hit;

	public RaycastHit hitt;

	// Use this for initialization
	public void  Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{

 float distanceFromPlayer = Vector3.Distance(target.transform.position,this.gameObject.transform.position);

		if (distanceFromPlayer < Range) {

			transform.LookAt(target.transform);
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, 
			                                                 Quaternion.LookRotation(target.transform.position - gameObject.transform.position), 
			                                                 3 * Time.deltaTime);

			MoveRay();
		}

		else
		{
			// SendMessageUpwards reaches Enemy on this object or any parent; DontRequireReceiver
			// avoids an error when none has the method.
			transform.SendMessageUpwards("ApplyAnimation","Idle",SendMessageOptions.DontRequireReceiver);
			transform.SendMessageUpwards("ShootingAvailable",false,SendMessageOptions.DontRequireReceiver);
		}
	}


	
	public void MoveRay ()
	{
		Vector3 fwd = target.transform.position - transform.position;

		if (Physics.Raycast (transform.position, fwd, out hitt, 2000, layerMask)) {

			Debug.DrawRay(transform.position, fwd);

			

		    // Only a first hit on a Player-tagged collider counts, so anything in between blocks
		    // firing.
		    if (hitt.collider.gameObject.tag == "Player") {
				
				StartCoroutine(WaitForRayCast());
				transform.SendMessageUpwards("ApplyAnimation", "Firing", SendMessageOptions.DontRequireReceiver);
				transform.SendMessageUpwards("ShootingAvailable",true,SendMessageOptions.DontRequireReceiver);

			}
		}
	}

	public IEnumerator WaitForRayCast ()
	{
		yield return new WaitForSeconds(2);
	}
	
}
