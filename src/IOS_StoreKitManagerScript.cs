using UnityEngine;
using System.Runtime.InteropServices;

public class IOS_StoreKitManagerScript : MonoBehaviour
{
	
	public delegate void PurchaseCompleteEvent(string itemKey);
	public delegate void SuccessfullRestoreEvent(string itemKey);
	
	public static event PurchaseCompleteEvent itemPurchaseCompleteEvent;
	public static event SuccessfullRestoreEvent itemRestoreSuccessfullEvent;

	[DllImport("__Internal")]
	private static extern void _purchaseItem(string inApp_id);
	[DllImport("__Internal")]
	private static extern void _restoreNonConsumableItems();

	void Awake()
	{

	}
	
	void Start ()
	{

	}
	
	
	

	public static void PurchaseItem(string itemID){
#if UNITY_EDITOR
		// fake purchase for editor testing
		if (itemPurchaseCompleteEvent != null)
		{
			itemPurchaseCompleteEvent(itemID);
		}
#else
		//the result comes back through InAppSuccessfull / InAppFailed
		_purchaseItem(itemID);
#endif
	}
		
	public static void RestoreProducts(){
		//restore the previously purchased Non-Consumable products
		_restoreNonConsumableItems();
	}

	void InAppSuccessfull(string name)
	{
		//Example on how to receive results back from the AppStoreKit plugin
		if (itemPurchaseCompleteEvent != null)
		{
			itemPurchaseCompleteEvent(name);
		}
	}
	
	void InAppFailed(string name)
	{
		Debug.Log(name + " InAppFailed KEY " + name);
		//Example on how to receive results back from the AppStoreKit plugin
		if (itemPurchaseCompleteEvent != null)
		{
			itemPurchaseCompleteEvent(string.Empty);
		}
	}
	
	void RestoreSuccessfull(string name)
	{
		Debug.Log(name + " Restore Success KEY " + name);
		//Example on how to receive results back from the AppStoreKit plugin
		if (itemRestoreSuccessfullEvent != null)
		{
			itemRestoreSuccessfullEvent(name);
		}
	}
	
	void RestoreFailed(string name)
	{
		Debug.Log(name + " RestoreFailed");
	}
}
