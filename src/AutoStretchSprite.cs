using UnityEngine;

public class AutoStretchSprite : MonoBehaviour {
	public bool KeepAspectRatio = true;
	public bool ExecuteOnUpdate = true;

	// Use this for initialization
	void Start () {
		Resize(KeepAspectRatio);
	}

	/// <summary>
	/// Runs every physics step so the sprite keeps up with changes to screen size or orthographic
	/// size.
	/// </summary>
	void FixedUpdate() {
		if (ExecuteOnUpdate) {
			Resize(KeepAspectRatio);
		}
	}

	void Resize(bool keepAspect = false) {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		// resest object scale to one if needed
		transform.localScale = new Vector3(1,1,1);
		
		// determine sprite width and height
		float w1 = sr.sprite.bounds.size.x;
		float w2 = sr.sprite.bounds.size.y;
		
		// determine screen width and height
		float h1 = Camera.main.orthographicSize * 2.0f;
		// Screen width in world units, e.g. orthographicSize 5 at 1920x1080 gives h1 = 10 and h2 ≈
		// 17.78.
		float h2 = (h1 / Screen.height) * Screen.width;
				
		Vector3 scale = new Vector3 (1, 1, 1);
		if (keepAspect) {
			// One scale on both axes keeps the image's aspect ratio.
			// sprite can be stretched horizontally
			if ((h2 / w1) > (h1 / w2)) {
				scale.x = h2 / w1;
				scale.y = scale.x;
			} else { // sprite can be stretched vertically
				scale.y = h1 / w2;
				scale.x = scale.y;
			}
		} else {
			// Without aspect, each axis is stretched on its own to match the screen exactly.
			scale.x = h2 / w1;
			scale.y = h1 / w2;
		}

		// scale has to be applied to transform component
		transform.localScale = scale;
	}
}
