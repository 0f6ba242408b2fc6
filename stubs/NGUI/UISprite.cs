// Stand-in for NGUI's UISprite (an atlas sprite widget): it keeps the sprite name, fill and tint.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = Color.white;

	float fill = 1f;
	public float fillAmount
	{
		get { return fill; }
		set { fill = Math.Clamp(value, 0f, 1f); }
	}
}
