using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Sits on the object tagged "UI". Callers set AdConstants.currentState and then call ChangeState:
/// a rewarded video watched to its end pays coins, more games opens the store page, and every other
/// state shows an interstitial, but only while ads are on. Banners too show only while ads are on.
/// </summary>
public class AdController : MonoBehaviour {

	const string gameId = "0000000";
	const string interstitialPlacement = "video";
	const string rewardedPlacement = "rewardedVideo";
	const string bannerPlacement = "banner";
	// Coins paid for one rewarded video watched to its end.
	const int rewardCoins = 50;

	void Awake () {
		Advertisement.Initialize (gameId);
	}

	public void ChangeState () {
		switch (AdConstants.currentState) {
		case AdConstants.States.OnRewarded:
			// Rewarded videos are asked for by the player, so they play even with ads removed.
			if (Advertisement.IsReady (rewardedPlacement)) {
				ShowOptions options = new ShowOptions ();
				options.resultCallback = RewardedVideoResult;
				Advertisement.Show (rewardedPlacement, options);
			}
			break;
		case AdConstants.States.OnMoreGames:
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
			break;
		default:
			if (AdConstants.shoudDisplayAds () && Advertisement.IsReady (interstitialPlacement)) {
				Advertisement.Show (interstitialPlacement);
			}
			break;
		}
	}

	void RewardedVideoResult (ShowResult result) {
		// Skipped or failed videos pay nothing.
		if (result != ShowResult.Finished)
			return;
		GameConstants.updateCoins (GameConstants.getCoins () + rewardCoins);
		// Wherever the video was started, the header shows the new balance.
		GameObject header = GameObject.FindGameObjectWithTag ("Header");
		if (header != null)
			header.GetComponent<HeaderMenuListener> ().updateCoins ();
	}

	public void ShowBannerAd () {
		if (AdConstants.shoudDisplayAds ())
			Advertisement.Banner.Show (bannerPlacement);
	}

	public void HideBannerAd () {
		Advertisement.Banner.Hide ();
	}
}
