using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {
 
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 3.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f;

	void Update () {
		Vector3 wantedPosition;
		if(followBehind){
			// Behind mode sits 1.8 units to the target's right, over its shoulder. Front mode is
			// centred.
			wantedPosition = target.TransformPoint(1.8f, height, -distance);
		}		
		else{			
			wantedPosition = target.TransformPoint(0, height, distance);		
		}		
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);

		if (smoothRotation) {
			// Passing target.up makes the camera roll along with the target.
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt (target, target.up);
	}
}
