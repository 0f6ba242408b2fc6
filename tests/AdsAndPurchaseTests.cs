// J20 ads (AdController on the ads stand-in) and J21 in-app purchase (IOS_StoreKitManagerScript on the
// StoreKit plugin stand-in, which answers unpaid). A remove-ads purchase is recorded here only by the
// test's own call.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsAndPurchaseTests : GameTest
{
	// A purchase recorded by the test itself, as only a real purchase could.
	static void RecordRemoveAdsPurchase() { GameConstants.recordRemoveAdsPurchase(); }

	// J20: the header's free-coins button plays a rewarded video that pays 50 coins and refreshes the header.
	[Fact]
	public void HeaderFreeCoinsVideoPaysAndRefreshesTheHeader()
	{
		Load("MainMenuScene");
		HeaderMenuListener header = Find<HeaderMenuListener>();
		Assert.Equal("500", header.coinsLabel.text);

		header.freeCoinsButtonClicked();
		Run(0.1f);

		Assert.Contains("rewardedVideo", Advertisement.Shown);
		Assert.Equal(550, GameConstants.getCoins());
		Assert.Equal("550", header.coinsLabel.text);
	}

	// J20: the earn-coins menu (opened from the header) pays for a video and the header shows it; Back
	// returns to the main menu.
	[Fact]
	public void EarnCoinsMenuVideoPaysAndBackReturnsToTheMainMenu()
	{
		Load("MainMenuScene");
		Find<HeaderMenuListener>().EarnCoinsMenu();
		Run(0.1f);
		Assert.Null(Find<MainMenuListener>());
		EarnCoinsMenuListener menu = Find<EarnCoinsMenuListener>();

		menu.ShowRewardVideo();
		Run(0.1f);
		Assert.Equal(GameConstants.AdRewardStates.Insufficient, GameConstants.rewardCurrentState);
		Assert.Equal(550, GameConstants.getCoins());
		Assert.Equal("550", Find<HeaderMenuListener>().coinsLabel.text);

		menu.backButtonClicked();
		Run(0.1f);
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.NotNull(Find<MainMenuListener>());
		Assert.Null(Find<EarnCoinsMenuListener>());
	}

	// J20: without a purchase ads stay on: the first main menu (OnBecomeActive) and a later one
	// (OnMainMenu) each show an interstitial, and opening and closing the settings records nothing.
	[Fact]
	public void WithoutAPurchaseEveryMainMenuShowsAnInterstitial()
	{
		Load("MainMenuScene");
		Assert.False(AdConstants.isfirstTime);
		Find<HeaderMenuListener>().settingsButtonClicked();
		Run(0.1f);
		Find<SettingsMenuListener>().closeButtonClicked();
		Load("MainMenuScene");

		Assert.Equal(new[] { "video", "video" }, Advertisement.Shown);
		Assert.False(PlayerPrefs.HasKey("RemoveAds"));
		Assert.True(AdConstants.shoudDisplayAds());
		Assert.True(GameConstants.shouldDisplayAds());
	}

	// J20: with ads removed no interstitial shows, but a rewarded video asked for still plays and pays.
	[Fact]
	public void RemovedAdsStopInterstitialsButNotRewardedVideos()
	{
		RecordRemoveAdsPurchase();
		Load("MainMenuScene");
		Assert.Empty(Advertisement.Shown);

		Find<HeaderMenuListener>().freeCoinsButtonClicked();
		Run(0.1f);
		Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
		Assert.Equal(550, GameConstants.getCoins());
	}

	// J20: more games opens the store page and shows no ad.
	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		Load("MainMenuScene");
		Advertisement.Shown.Clear();
		Find<HeaderMenuListener>().moreGamesButtonClicked();

		Assert.Empty(Advertisement.Shown);
		Assert.Contains("https://play.google.com/store/apps/details?id=" + AdConstants.packageName, EngineHost.OpenedUrls);
		Assert.Equal(500, GameConstants.getCoins());
	}

	// J20: the goal HUD shows a banner while it is up and hides it when it goes; none with ads removed.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GoalHudShowsABannerWhileAdsAreOn(bool adsRemoved)
	{
		if (adsRemoved) RecordRemoveAdsPurchase();
		Advertisement.Banner.Hide();
		Load("Football_Match");
		GameObject goalHud = Find<CoreGame>().goalHud;

		// As Goal shows it; the next kick-off hides it again.
		goalHud.SetActive(true);
		Assert.Equal(!adsRemoved, Advertisement.Banner.isShowing);

		goalHud.SetActive(false);
		Assert.False(Advertisement.Banner.isShowing);
	}

	// J21: a purchase reaches the plugin stand-in, which answers unpaid: the event comes with an empty
	// id (InAppFailed) and nothing is recorded, so ads stay on.
	[Fact]
	public void PurchaseIsAnsweredUnpaid()
	{
		Load("MainMenuScene");
		List<string> purchased = new List<string>();
		IOS_StoreKitManagerScript.itemPurchaseCompleteEvent += id => purchased.Add(id);

		IOS_StoreKitManagerScript.PurchaseItem("com.example.football.removeads");
		Run(0.1f);

		Assert.Equal(new[] { "" }, purchased);
		Assert.False(PlayerPrefs.HasKey("RemoveAds"));
		Assert.True(AdConstants.shoudDisplayAds());
		Assert.Equal(500, GameConstants.getCoins());
	}

	// J21: restoring reaches the plugin stand-in, which answers RestoreFailed: no restore event.
	[Fact]
	public void RestoreIsAnsweredFailed()
	{
		Load("MainMenuScene");
		List<string> restored = new List<string>();
		IOS_StoreKitManagerScript.itemRestoreSuccessfullEvent += id => restored.Add(id);
		IOS_StoreKitManagerScript.itemPurchaseCompleteEvent += id => restored.Add("purchase " + id);

		IOS_StoreKitManagerScript.RestoreProducts();
		Run(0.1f);

		Assert.Empty(restored);
		Assert.True(AdConstants.shoudDisplayAds());
	}

	// J21: only the plugin's success messages (sent here by the test) raise the events with the item id.
	[Fact]
	public void SuccessMessagesRaiseTheEventsWithTheItem()
	{
		Load("MainMenuScene");
		List<string> purchased = new List<string>(), restored = new List<string>();
		IOS_StoreKitManagerScript.itemPurchaseCompleteEvent += id => purchased.Add(id);
		IOS_StoreKitManagerScript.itemRestoreSuccessfullEvent += id => restored.Add(id);
		GameObject storeKit = GameObject.Find("IOS_StoreKitManager");

		storeKit.SendMessage("InAppSuccessfull", "coins_1000");
		storeKit.SendMessage("RestoreSuccessfull", "removeads");
		storeKit.SendMessage("RestoreFailed", "removeads");

		Assert.Equal(new[] { "coins_1000" }, purchased);
		Assert.Equal(new[] { "removeads" }, restored);
	}
}
