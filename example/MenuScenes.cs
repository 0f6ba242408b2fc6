// The host's part (what Unity's scene and prefab files hold): builds MainMenuScene, MapScene and the
// menu and dialog prefabs the menus load by Resources path, from code, and registers them with the
// engine stand-in. Prefabs whose script is not in the project (wcGroupStage, LeaguaeLevelsMenu,
// MapSelectionMenu, RateUsDialog, PauseMenu) stay the stand-in's blank placeholders. The tests reuse
// these builders (Make, Part, Fill, Child, Label, Button, Prefab, the scene builders).
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class MenuScenes
{
	// Registers the menu scenes and prefabs; may be called again (after EngineHost.Reset too).
	public static void Register()
	{
		EngineHost.RegisterScene("MainMenuScene", MainMenuScene);
		EngineHost.RegisterScene("MapScene", MapScene);
		EngineHost.RegisterScene("TeamSelectionScene", TeamSelectionScene);
		// The victory scene's content is not in the project: a blank scene with a camera.
		EngineHost.RegisterScene("Victory Scene", () => Camera("Main Camera"));

		Prefab<MainMenuListener>("Menus/MainMenu", "MainMenu", m => Part<PlayerProgressSubmenuManager>(m.transform, "PlayerProgress"));
		Prefab<DestroySelf>("SubMenus/LoadingMenu", null, m => Label(m.transform, "Loading").text = "Loading...");
		Prefab<SelectEnemyPlayerScript>("SubMenus/VersusMenu3d");
		Prefab<SelectEnemyPlayerScript>("Menus/VersusMenu");
		Prefab<MatchFeeDialogListener>("SubMenus/EntryFeeDialog");
		Prefab<AlertDialogManager>("SubMenus/AlertDialog");
		Prefab<InsufficientAmountDialogListener>("SubMenus/InsufficientAmoutDialog");
		Prefab<StoreMenuListener>("Menus/StoreMenu", "StoreMenu");
		Prefab<CareerMenuListener>("Menus/CareerMenu");
		Prefab<TorunamentLevelsMenuManager>("Menus/SuddenDeathTournament", null, Bracket);
		Prefab<TorunamentLevelsMenuManager>("Menus/TournamentMenu", null, Bracket);
		Prefab<playerCustomizationSelectionmenu>("Menus/PlayerCustomizationMenu", "playerCustomMenu");
		Prefab<CustomizePlayerMenuListener>("Menus/TeamSelectMenu");
		Prefab<UserProfileData>("Menus/PlayerProfileMenu");
		Prefab<PlayerGymMenuScript>("Menus/PlayerGymMenu");
		Prefab<PlayerAchievementsMenu>("Menus/PlayerAchievementsMenu", null, m => m.gameObject.AddComponent<AudioSource>());
		Prefab<LanguageMenuListeners>("Menus/LanguageSettings");
		Prefab<EarnCoinsMenuListener>("Menus/EarnCoinsMenu");
		// The popup and its single buttons, each with its own SettingsMenuListener acting by its name.
		Prefab<SettingsMenuListener>("SubMenus/SettingsMenu", "settingMenu", m =>
		{
			foreach (string name in new[] { "FacebookButton", "RateUsButton", "MusicButton", "FacebookShareButton", "RemoveAds" })
			{
				GameObject button = Button(m.transform, name);
				button.GetComponent<UISprite>().spriteName = "Btn_ON";
				Fill(button.AddComponent<SettingsMenuListener>());
			}
		});
		// End of a match: the round-up (half time and full time), the score summary, the end menus.
		Prefab<RoundUpMenuListener>("Menus/SummaryMenu");
		Prefab<SummaryMenuManager>("SubMenus/QuickMatchEndMenuManager");
		foreach (string path in new[] { "SubMenus/MatchEndMenu_Quick", "SubMenus/MatchEndMenu_Tournament",
			"SubMenus/KOMatchEndMenuManager", "SubMenus/WCMatchEndMenuManager", "SubMenus/MatchEndMenu_Leaguae" })
			Prefab<TournamentMatchEndMenuManager>(path);
	}

	// The main menu scene: camera, the sound singleton, the ads object tagged "UI", the header, the
	// StoreKit receiver, the customization camera and the MenuManager that opens the menu for its state.
	public static void MainMenuScene()
	{
		Camera("Main Camera");
		SoundManager();
		Make<AdController>("UI", "UI");
		Make<ControllerScript>("ControllerScript");
		Make<IOS_StoreKitManagerScript>("IOS_StoreKitManager");
		Make<HeaderMenuListener>("Header", "Header");
		Make<EnvironmentCamera>("EnvironmentCamera", null, e => e.gameObject.AddComponent<Camera>());
		Make<MenuManager>("MenuManager");
	}

	// The map scene: the levels' team lists (LevelSelectionManager) and the country buttons of a map.
	public static void MapScene()
	{
		Camera("Main Camera");
		SoundManager();
		Make<AdController>("UI", "UI");
		Make<HeaderMenuListener>("Header", "Header");
		Make<LevelSelectionManager>("LevelSelectionManager");
		Make<CountrySelectionMenuListener>("CountrySelectionMenu", null, c =>
		{
			for (int i = 0; i < 12; i++) Button(c.countryButtonsParent.transform, "Country" + i).AddComponent<CountrySelectionButtonListener>();
		});
	}

	// The team selection scene: MySceneManager opens the tournament or the team select menu.
	public static void TeamSelectionScene()
	{
		Camera("Main Camera");
		SoundManager();
		Make<MySceneManager>("SceneManager");
	}

	public static Camera Camera(string name)
	{
		GameObject go = new GameObject(name);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// The sound object: its own source for effects, and a clip in each music source (menu and match
	// music loop).
	public static SoundEffectManager SoundManager()
	{
		return Make<SoundEffectManager>("SoundEffectManager", null, s =>
		{
			s.gameObject.AddComponent<AudioSource>();
			foreach (AudioSource a in new[] { s.menuSound, s.roundUpSound, s.matchBgSound, s.goalCelebrationSound, s.finalTimeSound })
				a.clip = new AudioClip();
			s.menuSound.loop = s.matchBgSound.loop = true;
		});
	}

	// Registers a prefab at a Resources path: a root named after the path's last part holding T.
	public static void Prefab<T>(string path, string tag = null, Action<T> extra = null) where T : Component
	{
		EngineHost.RegisterResource(path, () => Make<T>(path.Substring(path.LastIndexOf('/') + 1), tag, extra).gameObject);
	}

	// A root object holding T with its public object fields filled (see Fill); extra adds the rest. It is
	// built inactive and activated at the end, so Awake sees the filled fields, as with a saved object.
	public static T Make<T>(string name, string tag = null, Action<T> extra = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		T c = go.AddComponent<T>();
		Fill(c);
		if (extra != null) extra(c);
		go.SetActive(true);
		return c;
	}

	// A child object holding T with its fields filled.
	public static T Part<T>(Transform parent, string name) where T : Component
	{
		T c = Child(parent, name).AddComponent<T>();
		Fill(c);
		return c;
	}

	public static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	public static UILabel Label(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<UILocalize>();
		return label;
	}

	// An NGUI button: sprite, button, collider, and its caption as first child.
	public static GameObject Button(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		go.AddComponent<BoxCollider>();
		Label(go.transform, "Label").text = name;
		return go;
	}

	// Fills the script's own public fields that hold objects: a component field gets a child of the
	// field's name with that component (labels also get UILocalize; "buy…" labels sit in a button, whose
	// removal the gym and customization menus use), a GameObject field a child (a button when its name
	// ends in Button/Btn), a GameObject[] four children, a Material or AudioClip a new one.
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly || f.GetValue(c) as Object != null) continue;
			Type t = f.FieldType;
			string n = f.Name;
			object v = null;
			if (t == typeof(UILabel))
				v = Label(n.StartsWith("buy") ? Button(c.transform, n + "Button").transform : c.transform, n);
			else if (t == typeof(Transform))
				v = Child(c.transform, n).transform;
			else if (typeof(Component).IsAssignableFrom(t))
				v = Child(c.transform, n).AddComponent(t);
			else if (t == typeof(GameObject))
				v = n.EndsWith("Button") || n.EndsWith("Btn") ? Button(c.transform, n) : Child(c.transform, n);
			else if (t == typeof(GameObject[]))
			{
				GameObject[] a = new GameObject[4];
				for (int i = 0; i < a.Length; i++) a[i] = Child(c.transform, n + i);
				v = a;
			}
			else if (t == typeof(Material))
				v = new Material(Shader.Find("Diffuse"));
			else if (t == typeof(AudioClip))
				v = new AudioClip();
			if (v != null) f.SetValue(c, v);
		}
	}

	// The tournament bracket rows TorunamentLevelsMenuManager reads: flag, title, name, skill, cover.
	static void Bracket(TorunamentLevelsMenuManager m)
	{
		for (int i = 0; i < GameModeManager.tournamentTotalMatches; i++)
		{
			Transform row = Child(m.tournamentTeamContainer.transform, "Match" + i).transform;
			Child(row, "Flag").AddComponent<UISprite>();
			Label(row, "Title");
			foreach (string part in new[] { "Name", "Skill" })
			{
				Transform box = Child(row, part).transform;
				Child(box, "Background").AddComponent<UISprite>();
				Label(box, "Value");
			}
			Child(row, "Cover");
		}
	}
}
