/*
 * Removes its own game object as soon as the component starts.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

	void Start () {
		Object.Destroy (gameObject);
	}
	
	void Update () {
	}
}
