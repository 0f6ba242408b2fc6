// Stand-in for NGUI's UIButton: no touch states here, so the button always shows its normal state;
// its normal sprite and default colour go to the UISprite on the same object.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string hoverSprite;
	public string pressedSprite;

	string normal;
	public string normalSprite
	{
		get { return normal; }
		set
		{
			normal = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	Color defaultTint = Color.white;
	public Color defaultColor
	{
		get { return defaultTint; }
		set
		{
			defaultTint = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.color = value;
		}
	}
}
