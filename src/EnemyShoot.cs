using UnityEngine;
   
public class EnemyShoot : MonoBehaviour {
   
	public void Main() {

	}
}
