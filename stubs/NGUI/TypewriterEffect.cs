// Stand-in for NGUI's TypewriterEffect: reveals its UILabel's text a few characters at a time, in
// real (unscaled) time.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	string fullText;
	float shown;

	// Starts typing the label's current text again from its first character.
	public void ResetToBeginning()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		fullText = label.text ?? "";
		shown = 0f;
		label.text = "";
	}

	void Update()
	{
		if (fullText == null) return;
		shown += charsPerSecond * Time.unscaledDeltaTime;
		int count = System.Math.Min((int)shown, fullText.Length);
		GetComponent<UILabel>().text = fullText.Substring(0, count);
		if (count == fullText.Length) fullText = null;
	}
}
