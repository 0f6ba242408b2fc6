using UnityEngine;

/// <summary>
/// Store menu (Menus/StoreMenu). Callers set state before opening it: SELF_BUY when the player opens
/// the store, QUICK_BUY from the insufficient-coins dialog.
/// </summary>
public class StoreMenuListener : MonoBehaviour {

	public enum StoreMenuState {
		SELF_BUY,
		QUICK_BUY
	}
	public static StoreMenuState state;
}
