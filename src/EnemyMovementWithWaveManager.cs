/*
 * Moves an enemy toward a spawn point and latches EnemyStatus on arrival. From then on the ray
 * point object and the LookTowards component stay enabled, and they stay disabled while the enemy
 * is travelling.
 */
using UnityEngine;
[System.Serializable]
public class EnemyMovementWithWaveManager : MonoBehaviour 
{
	public GameObject TargetSpawnPoint;
	public float Speed = 0; 
	public GameObject RayPointRef;
	private LookTowards LookTowardsRef;
	[HideInInspector]
	public bool EnemyStatus;
	public virtual void  Start ()
	{
		LookTowardsRef = this.gameObject.GetComponent<LookTowards> ();
		// Scaled once by the first frame's delta time, so every later frame moves by that fixed
		// step.
		this.Speed *= Time.deltaTime;
		EnemyStatus = false;
	}

	public virtual void  Update ()
	{
		
		var offset = this.transform.position - TargetSpawnPoint.transform.position;
		if (offset == new Vector3 (0,0,0)){
			EnemyStatus = true;
			if (RayPointRef != null) {
                RayPointRef.SetActive(EnemyStatus);
				LookTowardsRef.enabled = EnemyStatus;
			}
		} else if (offset == new Vector3 (0,0,0) || EnemyStatus) {
			RayPointRef.SetActive(EnemyStatus);
			LookTowardsRef.enabled = EnemyStatus;
		} else {
			EnemyStatus = false;
			RayPointRef.SetActive(EnemyStatus);
			LookTowardsRef.enabled = EnemyStatus;
			this.transform.position = Vector3.MoveTowards (this.transform.position, TargetSpawnPoint.transform.position, this.Speed);
		}


		
	}
}
