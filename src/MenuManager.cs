using UnityEngine;

/// <summary>
/// Sits in MainMenuScene and opens the menu for state when the scene starts, so a caller sets the
/// state and loads the scene to come back to that menu. subState records where the customization
/// and gym menus were opened from.
/// </summary>
public class MenuManager : MonoBehaviour {

	public enum MenuState {
		MAIN_MENU,
		VERSUS_MENU,
		FIGHT_MENU,
		MAP_MENU,
		CAREER_MENU,
		WORLDCUP_MENU,
		PLAYER_CUSTOM_MENU,
		PLAYER_POSTCUSTOM_MENU,
		PLAYER_GYM_MENU,
		LANGUAGE_MENU,
		EARN_COINS_MENU,
		ACHIEVEMENT_MENU,
		SELECTION_MENU
	}
	public static MenuState state;

	public enum SubMenuState {
		MAIN_MENU,
		VERSUS
	}
	public static SubMenuState subState;

	void Start () {
		Instantiate (Resources.Load (menuForState (state)));
	}

	//* the prefab each menu state opens; the main menu for any other
	static string menuForState(MenuState menuState){
		switch (menuState) {
			case MenuState.VERSUS_MENU:
			case MenuState.FIGHT_MENU:
				return "SubMenus/VersusMenu3d";
			case MenuState.MAP_MENU:
				return "Menus/MapSelectionMenu";
			case MenuState.CAREER_MENU:
				return "Menus/CareerMenu";
			case MenuState.WORLDCUP_MENU:
				return "Menus/wcGroupStage";
			case MenuState.PLAYER_CUSTOM_MENU:
				return "Menus/PlayerCustomizationMenu";
			case MenuState.PLAYER_POSTCUSTOM_MENU:
				return "Menus/PlayerProfileMenu";
			case MenuState.PLAYER_GYM_MENU:
				return "Menus/PlayerGymMenu";
			case MenuState.LANGUAGE_MENU:
				return "Menus/LanguageSettings";
			case MenuState.EARN_COINS_MENU:
				return "Menus/EarnCoinsMenu";
			case MenuState.ACHIEVEMENT_MENU:
				return "Menus/PlayerAchievementsMenu";
			case MenuState.SELECTION_MENU:
				return "Menus/TeamSelectMenu";
			default:
				return "Menus/MainMenu";
		}
	}
}
