using UnityEngine;

/// <summary>
/// The main camera's follow. It eases toward the ball plus targetOffsetPos and looks at the ball.
/// normalOffset is the offset of the camera chosen with changeCamera (FIRST, FAR, NEAR in turn);
/// CoreGame swaps targetOffsetPos for breakTimeOffset while the players walk off.
/// </summary>
public class Camera_Script : MonoBehaviour {

	public enum Camera_State {
		FIRST,
		FAR,
		NEAR
	}

	/// <summary>
	/// Static, so the chosen camera carries over to the next match.
	/// </summary>
	public static Camera_State state = Camera_State.FIRST;

	public Vector3 targetOffsetPos;
	public Vector3 normalOffset = new Vector3 (15f, 4f, 0f);
	public Vector3 breakTimeOffset = new Vector3 (35f, 14f, 0f);
	// Offsets of FIRST, FAR and NEAR.
	Vector3[] cameraOffsets = { new Vector3 (15f, 4f, 0f), new Vector3 (24f, 9f, 0f), new Vector3 (9f, 2.5f, 0f) };
	float followSpeed = 4f;

	Transform ball;
	Vector3 offset;

	void Start () {
		ball = GameObject.FindGameObjectWithTag ("Ball").transform;
		normalOffset = cameraOffsets [(int)state];
		targetOffsetPos = normalOffset;
		offset = targetOffsetPos;
		transform.position = new Vector3 (ball.position.x, 0f, ball.position.z) + offset;
		transform.LookAt (ball.position);
	}

	void LateUpdate () {
		offset = Vector3.Lerp (offset, targetOffsetPos, Time.deltaTime * 2f);
		Vector3 wanted = new Vector3 (ball.position.x, 0f, ball.position.z) + offset;
		transform.position = Vector3.Lerp (transform.position, wanted, Time.deltaTime * followSpeed);
		transform.LookAt (ball.position);
	}

	public void changeCamera () {
		bool following = targetOffsetPos == normalOffset;
		state = (Camera_State)(((int)state + 1) % 3);
		normalOffset = cameraOffsets [(int)state];
		// During a break the wide offset stays; the new camera shows when play resumes.
		if (following) {
			targetOffsetPos = normalOffset;
		}
	}
}
