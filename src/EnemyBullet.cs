/*
 * Enemy projectile that, on start, shifts slightly toward a randomly offset point near the player,
 * then each frame pushes its rigidbody along its forward axis until a collision. Hitting the
 * player sends a damage message; any other hit removes it, and it expires after ten seconds.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
		public Vector3 velocity;
		public float step = 1;
		private Transform player;
		private bool stopBullet;
		public int Damage = 1;
	    private float Range;
	    void Start(){
	    	
	    	Range = PlayerPrefs.GetFloat ("EnemyBulletRandomRange");
	        player = GameObject.FindGameObjectWithTag("Player").transform;
			Vector3 aimPoint = new Vector3(player.position.x +  Random.Range(-Range, Range), player.position.y + Random.Range(-Range, Range), player.position.z + Random.Range(-Range, Range));
	        // Moves at most step times deltaTime, e.g. 1 × 0.02 = 0.02 units, and does not rotate
	        // the bullet.
	        transform.position = Vector3.MoveTowards(transform.position, aimPoint, step * Time.deltaTime);
	        Destroy(gameObject, 10);
	    }
	    void  Update (){if (!(stopBullet)) {
	                gameObject.rigidbody.velocity = transform.forward * step;
	            }
	    }
	    void OnCollisionEnter (Collision other){
	        if (other.gameObject.tag == "Player"){
	            PlayerHealth playerHealth = other.gameObject.GetComponent<PlayerHealth>();
	            // The amount comes from the stored "PlayerDamage" preference, not from the Damage
	            // field.
	            playerHealth.SendMessage("Damage", PlayerPrefs.GetInt("PlayerDamage"));
	            DestroyBullet();
	        } 
	        else {
	        	stopBullet = true;
	            Destroy(gameObject);
	        }
	    }
	    void  DestroyBullet (){
	        Destroy(gameObject);
		}
}
