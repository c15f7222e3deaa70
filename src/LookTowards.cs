using UnityEngine;

public class LookTowards : MonoBehaviour {
	public GameObject Target;
	public float RotationSpeed;
	public Quaternion _lookRotation;
	public Vector3 _direction;
	// Update is called once per frame
	public void Update () {
		_direction = (Target.gameObject.transform.position - transform.position).normalized;
		//create the rotation we need to be in to look at the target
		_lookRotation = Quaternion.LookRotation(_direction);
		
		//rotate us over time according to speed until we are in the required rotation
		transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
	}

	public void StopLooking()
	{
		this.gameObject.GetComponent<LookTowards>().enabled = false;
		Debug.Log("Stopped");
	}
}
