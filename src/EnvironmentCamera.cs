using UnityEngine;

/// <summary>
/// Character-editor camera that follows the target while hair, beard or moustache is edited and
/// otherwise eases back to where it began.
/// </summary>
public class EnvironmentCamera : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool shouldTrack;
	private Vector3 initialCameraPosition;
	private Vector3 initialCameraAngles;
	// LateUpdate is called after Update each frame
	void LateUpdate () {
		if(editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.BEARD_MENU  ||
		   editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.HAIR_MENU  ||
		   editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.MOUSTACHE_MENU){
			
			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			
			Vector3 currentAngles = transform.eulerAngles;
			
			// Damp the height
			float currentHeight = transform.position.y;
			// Lerping by damping times deltaTime eases the height toward the target rather than
			// jumping; at 2 and 60 fps each frame moves about 3% of the gap.
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight,heightDamping	* Time.deltaTime);
			
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (currentAngles.x, currentAngles.y, currentAngles.z);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			// Set the height of the camera
			transform.position = new Vector3 (0, currentHeight,transform.position.z);
			// Always look at the target
			transform.LookAt (target, Vector3.up);
		}else{
			// Outside the face menus the position eases back to where Start recorded it, with a
			// fixed angle.
			transform.position = Vector3.Lerp(gameObject.transform.position ,initialCameraPosition, heightDamping * Time.deltaTime);
			transform.rotation = Quaternion.Euler (initialCameraAngles.x, initialCameraAngles.y, initialCameraAngles.z);
		}
		
	}
	void Start(){
		initialCameraPosition = gameObject.transform.position;
		initialCameraAngles = transform.eulerAngles;
	}

	void Update () {

		// Update runs before LateUpdate, so this fixed rotation is overwritten whenever LateUpdate
		// sets one.
		transform.rotation = Quaternion.Euler (0, -168, -3);

	}
}
