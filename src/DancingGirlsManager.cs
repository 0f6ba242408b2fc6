using UnityEngine;

public class DancingGirlsManager : MonoBehaviour
{

// Use this for initialization
void Awake () {

	startDancing();
}

// Update is called once per frame
void Update () {
	
}

public void startDancing(){
	// The integer Random.Range excludes its max, so this picks dance_1 to dance_3, shared by all
	// dancers.
	int anim = Random.Range(1, 4);
	for(int i = 0; i < this.transform.childCount; i++){
		GameObject dancer = this.transform.GetChild(i).gameObject;
		dancer.GetComponent<Animation>().Play("dance_"+anim);
	}
}
}
