// Stand-in for NGUI's Localization: the selected language, and the lookup UILocalize uses. No
// language files ship with the scripts, so every key reads as itself.
public static class Localization
{
	static string current = "English";

	public static string language
	{
		get { return current; }
		set { LoadAndSelect(value); }
	}

	// Selects the language and makes every live UILocalize read its key again.
	public static void LoadAndSelect(string value)
	{
		current = value;
		UILocalize.live.RemoveAll(l => !l);
		foreach (UILocalize localize in UILocalize.live) localize.Localize();
	}

	public static string Get(string key)
	{
		return key;
	}
}
