/*
 * Patrols between two targets, moving at most Speed units each frame and turning to face the other
 * target on arrival.
 */
using UnityEngine;
[System.Serializable]
public class EnemyMovement : MonoBehaviour 
{
	public float Speed = 0; 
	private GameObject Target;
	public GameObject Target1;
	public GameObject Target2;
	public virtual void  Start ()
	{
		Target = Target1;
	}

	public virtual void  Update ()
	{
		var offset = this.transform.position - Target.transform.position;
		// Exact equality can be reached because MoveTowards stops on the target instead of
		// overshooting it.
		if (offset == new Vector3 (0,0,0)){
			if (Equals(Target,Target1)) { 
				this.transform.LookAt(Target2.transform);
				Target = Target2;
			} else { 
				this.transform.LookAt(Target1.transform);
				Target = Target1;
			}
		} else {
		this.transform.position = Vector3.MoveTowards (this.transform.position, Target.transform.position, this.Speed);
		}


		
	}
}
