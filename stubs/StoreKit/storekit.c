/* Stand-in for the iOS StoreKit native plugin that IOS_StoreKitManagerScript reaches through
 * DllImport("__Internal"); built as lib__Internal.so. No store is reached and nothing is ever
 * paid: every purchase and every restore is answered as failed, through UnitySendMessage to the
 * object named IOS_StoreKitManager, as the real plugin answers. */
typedef void (*send_message_fn)(const char *object, const char *method, const char *message);

static send_message_fn unity_send_message;

void _setUnitySendMessage(send_message_fn fn) { unity_send_message = fn; }

void _purchaseItem(const char *inApp_id)
{
    if (unity_send_message) unity_send_message("IOS_StoreKitManager", "InAppFailed", inApp_id);
}

void _restoreNonConsumableItems(void)
{
    if (unity_send_message) unity_send_message("IOS_StoreKitManager", "RestoreFailed", "");
}
