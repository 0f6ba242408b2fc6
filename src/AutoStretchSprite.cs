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
		float spriteWidth = sr.sprite.bounds.size.x;
		float spriteHeight = sr.sprite.bounds.size.y;
		
		// determine screen width and height
		float screenHeight = Camera.main.orthographicSize * 2.0f;
		// Screen width in world units, e.g. orthographicSize 5 at 1920x1080 gives screenHeight = 10
		// and screenWidth ≈ 17.78.
		float screenWidth = (screenHeight / Screen.height) * Screen.width;
				
		Vector3 scale = new Vector3 (1, 1, 1);
		if (keepAspect) {
			// One scale on both axes keeps the image's aspect ratio.
			// sprite can be stretched horizontally
			if ((screenWidth / spriteWidth) > (screenHeight / spriteHeight)) {
				scale.x = screenWidth / spriteWidth;
				scale.y = scale.x;
			} else { // sprite can be stretched vertically
				scale.y = screenHeight / spriteHeight;
				scale.x = scale.y;
			}
		} else {
			// Without aspect, each axis is stretched on its own to match the screen exactly.
			scale.x = screenWidth / spriteWidth;
			scale.y = screenHeight / spriteHeight;
		}

		// scale has to be applied to transform component
		transform.localScale = scale;
	}
}
