// Stand-in for NGUI's UISlider (a progress bar / slider widget): its value is kept between 0 and 1.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float current;
	public float value
	{
		get { return current; }
		set { current = Math.Clamp(value, 0f, 1f); }
	}
}
