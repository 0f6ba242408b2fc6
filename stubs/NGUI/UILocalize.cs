// Stand-in for NGUI's UILocalize: sets the UILabel on its object to the localized text of its key
// when enabled and whenever a language is (re)selected.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	internal static readonly List<UILocalize> live = new List<UILocalize>();

	void OnEnable()
	{
		live.Add(this);
		Localize();
	}

	void OnDisable()
	{
		live.Remove(this);
	}

	internal void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}
