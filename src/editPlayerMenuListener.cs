using UnityEngine;

/// <summary>
/// Edit-player menu; customMenuState is the edit panel that is open, shared as a static.
/// </summary>
public class editPlayerMenuListener : MonoBehaviour {

	public enum customPlayerMenuState {
		MAIN_CUSTOMMENU_STATE,
		HAIR_MENU,
		BEARD_MENU,
		MOUSTACHE_MENU
	}
	public static customPlayerMenuState customMenuState;
}
