// Stand-in for Unity's native-to-script bridge UnitySendMessage(object, method, message), which the
// StoreKit plugin (storekit.c, built as lib__Internal.so) calls with its results: it is handed to
// the plugin when this assembly loads and sends the message to the named GameObject.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;

static class UnitySendMessageBridge
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	delegate void SendMessageFn(string objectName, string method, string message);

	[DllImport("__Internal")]
	static extern void _setUnitySendMessage(SendMessageFn fn);

	// Kept in a static field so the callback the plugin holds is never collected.
	static readonly SendMessageFn callback = Send;

	[ModuleInitializer]
	internal static void Register()
	{
		_setUnitySendMessage(callback);
	}

	static void Send(string objectName, string method, string message)
	{
		// An exception must not cross back into the native caller; Unity logs it instead.
		try
		{
			GameObject target = GameObject.Find(objectName);
			if (target != null) target.SendMessage(method, message);
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
		}
	}
}
