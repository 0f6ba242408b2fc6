/*
 * Destroys its own game object four seconds after it starts.
 */
using UnityEngine;

public class DestroyEffects : MonoBehaviour
{
void Start() {
	Invoke ("DestroyMe", 4.0f);
}
void DestroyMe() {
	Destroy (gameObject);
}
void Update(){
	
}
}
