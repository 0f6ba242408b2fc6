using UnityEngine;

/// <summary>
/// Sits on a UILabel and counts its text up from 0 to endingValue, a step each frame, reaching it in
/// about framesToCount frames.
/// </summary>
public class NGUICountingLabelScript : MonoBehaviour {

	public int endingValue;
	int framesToCount = 50;

	int currentValue;
	UILabel label;

	void Start () {
		label = GetComponent<UILabel> ();
	}

	void Update () {
		if (currentValue < endingValue) {
			currentValue = Mathf.Min (endingValue, currentValue + Mathf.Max (1, endingValue / framesToCount));
			label.text = string.Empty + currentValue;
		}
	}
}
