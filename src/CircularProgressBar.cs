using UnityEngine;

public class CircularProgressBar : MonoBehaviour {

    public UISprite child;
    public UISprite parent;

	// Use this for initialization
	void Start () {
        child.color = Color.green;
	}
	
	// Update is called once per frame
	void Update () {
        
        // The fill is copied every frame, so the green child always matches the parent.
        child.fillAmount = parent.fillAmount;
		
	}
}
