using UnityEngine;

/// <summary>
/// Ad state shared by the menus and AdController: callers set currentState and then ask the
/// AdController on the object tagged "UI" to act on it.
/// </summary>
public class AdConstants {

	public enum States {
		OnBecomeActive,
		OnMainMenu,
		OnPause,
		OnHalfSummaryMenu,
		OnGameOver,
		OnRewarded,
		OnMoreGames
	}
	public static States currentState;

	//* true until the first main menu of the session has been shown
	public static bool isfirstTime = true;

	//* the app's store id, used by the rate-us link
	public static string packageName = "com.example.football";

	//* same answer as GameConstants.shouldDisplayAds: on until a remove-ads purchase is recorded
	public static bool shoudDisplayAds(){
		return GameConstants.shouldDisplayAds ();
	}
}
