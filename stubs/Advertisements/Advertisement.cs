// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached and
// nothing is drawn; every ad shown is reported as played to its end. Shown lists the placements of
// the ads shown and Banner.isShowing tells whether a banner is up, so tests can see what was shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool isInitialized;
		public static readonly List<string> Shown = new List<string>();

		public static void Initialize(string gameId, bool testMode = false)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions options = null)
		{
			Shown.Add(placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}

		public static class Banner
		{
			public static bool isShowing { get; private set; }

			public static void Show(string placementId)
			{
				isShowing = true;
			}

			public static void Hide()
			{
				isShowing = false;
			}
		}
	}
}
