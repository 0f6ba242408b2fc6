/*
 * Moves a camera to sit distance units behind the object tagged ShadowBall along that object's
 * heading. Each frame it eases its yaw and height toward the target's, then turns to face it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    private Transform target;
    private GameObject camera1;
    private GameObject camera2;
    public Ball ball;
    public bool shouldTrack;

    void Start ()
    {
        camera1 = GameObject.FindGameObjectWithTag("Camera1");
        camera2 = GameObject.FindGameObjectWithTag("Camera2");
    }

    void LateUpdate ()
    {
        // The target is looked up by tag every frame, not cached in Start.
        target = GameObject.FindGameObjectWithTag("ShadowBall").transform;
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Damping times deltaTime is the share of the gap closed per frame; with rotationDamping 3
        // at 60 fps, about 5% of the yaw gap. LerpAngle turns the shorter way round.
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        transform.position = target.position;
        // Only yaw is used, so the offset is level; the next line swaps in the eased height.
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
        
        transform.LookAt (target, Vector3.up);
    }

    void Update()
    {
    }
}
