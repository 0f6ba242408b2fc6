// Stand-in for the HSBColor helper of the colour-picker asset: a colour as hue, saturation,
// brightness and alpha, each 0..1, turned into an RGB UnityEngine.Color.
using System;
using UnityEngine;

public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a = 1f)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public Color ToColor()
	{
		// The hue picks one of six sectors of the colour wheel; within it one channel is full
		// brightness, one is the floor (b * (1 - s)) and one moves between them.
		float hue = (h - (float)Math.Floor(h)) * 6f;
		int sector = (int)hue % 6;
		float f = hue - (float)Math.Floor(hue);
		float p = b * (1f - s);
		float q = b * (1f - s * f);
		float t = b * (1f - s * (1f - f));
		switch (sector)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
