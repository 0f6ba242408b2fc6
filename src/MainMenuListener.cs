/*
 * Drives the main menu screen. Most handlers set the shared static mode and menu state in
 * GameConstants, GameModeManager and MenuManager. They then load the next menu prefab from
 * Resources and destroy this menu's root, so only one menu is alive. Start reads the saved daily
 * challenge time once; LateUpdate compares it with the clock every frame to unlock the challenge
 * button or show a countdown, and dailyChallenge writes the new time back to PlayerPrefs. The two
 * tournament buttons either open their menu directly or show an entry fee dialog, whose confirm
 * event goes to a private handler that charges coins and unlocks the mode.
 */
using UnityEngine;
using System;
using Assets.Plugins.SmartLevelsMap.Scripts;

public class MainMenuListener : MonoBehaviour
{

    public UILabel coinsLabel;
    public UILabel playerName;
    public UILabel remainingTime;
    public UISprite flag;
    public GameObject dailyChallengeButton;

    private bool challengeAccepted;
    private string stringDate;
    private string stringNextDate;
    /// <summary>
    /// nextDate and oldDate are loaded once by dayCheck. newDate is refreshed in every LateUpdate
    /// and is the value saved when a challenge is accepted.
    /// </summary>
    private DateTime nextDate;
    private DateTime oldDate;
    private DateTime newDate;

    void Start()
    {
        // The button starts disabled. LateUpdate turns it on in the first frame if a full day has
        // passed since the saved play time.
        dailyChallengeButton.GetComponent<BoxCollider>().enabled = false;
        dayCheck();

        LevelsMap.CompleteLevel(1, 3);
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        GameModeManager.mode = GameModeManager.GameMode.NONE;
        MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
        ControllerScript.playedFirstTime();

        GameConstants.loadMySelectedTeam();


        // Ad state changes need the AdController on the object tagged UI; without that object no
        // ad state is sent. isfirstTime is static, so OnBecomeActive is sent only on the first
        // main menu of the process, and OnMainMenu on every later return.
        GameObject UIObject = GameObject.FindGameObjectWithTag("UI");
        if(UIObject != null)
        {
            if (AdConstants.isfirstTime)
            {
                AdConstants.isfirstTime = false;
                AdConstants.currentState = AdConstants.States.OnBecomeActive;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }
            else
            {
                AdConstants.currentState = AdConstants.States.OnMainMenu;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }
        }

        SoundEffectManager.instance.playMenuBackgroundSound();
    }
    void Update()
    {
        // Escape is the Android back key, so backing out of the main menu quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void dayCheck()
    {
        // PlayDate holds the time the last daily challenge was accepted, as written by
        // dailyChallenge; the fallback is used when none was saved. NextDate falls back to
        // PlayDate plus one day. Both are parsed with the current culture, the same culture
        // Convert.ToString uses when writing, so the round trip holds while the device culture
        // stays the same.
        stringDate = PlayerPrefs.GetString("PlayDate", "07/02/2017 15:42:32");
        stringNextDate = PlayerPrefs.GetString("NextDate", DateTime.Parse(stringDate).AddDays(1).ToString());
        nextDate = DateTime.Parse(stringNextDate);
        oldDate = DateTime.Parse(stringDate);
    }
    public void LateUpdate()
    {
        // ts.Days counts whole days since the saved play time, so the challenge opens after
        // exactly 24 hours. Saved at 10:00, it is still locked at 09:59 the next day (Days = 0)
        // and opens at 10:00 (Days = 1).
        newDate = System.DateTime.Now;
        TimeSpan ts = newDate.Subtract(oldDate);
        if (ts.Days >= 1)
        {
            dailyChallengeButton.GetComponent<BoxCollider>().enabled = true;
            dailyChallengeButton.GetComponent<UIButton>().defaultColor = Color.white;
            remainingTime.text = "challenge available";
        }
        else
        {
            // Counts down to nextDate. Each part is printed without zero padding, so 11 hours, 30
            // minutes and 5 seconds shows as "Time Left: 11:30:5"; whole days in the span are not
            // shown.
            TimeSpan ts1 = nextDate.Subtract(System.DateTime.Now);
            dailyChallengeButton.GetComponent<BoxCollider>().enabled = false;
            dailyChallengeButton.GetComponent<UIButton>().defaultColor = Color.grey;
            remainingTime.text = "Time Left: " + ts1.Hours.ToString("f0") + ":" + ts1.Minutes.ToString("f0") + ":" + ts1.Seconds.ToString("f0");
        }
    }

    public void youtubeChannelButtonClicked()
    {
        Application.OpenURL("https://www.youtube.com/channel/example-channel");
    }

    public void KnockOutButtonClicked()
    {
        if (GameConstants.isKO_Unlocked() == 1)
        {
            GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
            Destroy(transform.root.gameObject);
        }
        else
        {
            // The handler stays subscribed until the dialog confirms; both branches of
            // KOUnlockMethodCalled remove it, and the dialog's close button clears it.
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked += KOUnlockMethodCalled;
            // The dialog texts are handed over through static fields, which are filled in before
            // the dialog prefab is instantiated.
            MatchFeeDialogListener.descriptionText = "" + GameConstants.suddenDeathTournamentEntryFees;
            MatchFeeDialogListener.winningPrizeValue = "" + GameConstants.coinsToWinSuddenDeathTournament;
            MatchFeeDialogListener.rewardValue = "x    " + GameConstants.totalCoinEarnKOMatchWin;
            MatchFeeDialogListener.enableCloseButton = true;
            Instantiate(Resources.Load("SubMenus/EntryFeeDialog"));
        }

    }
    public void LeagueButtonClicked()
    {
        // League is unlocked on every visit, with no fee charged.
        GameConstants.leaguaeUnlock(1);
        GameConstants.mode = GameConstants.GameMode.LEAGUE;
        GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
        Instantiate(Resources.Load("Menus/LeaguaeLevelsMenu"));
        Destroy(transform.root.gameObject);
    }

    /// <summary>
    /// Runs when the entry fee dialog confirms. With enough coins it charges the fee, refreshes the
    /// header display (this needs an object tagged Header), marks knock-out as unlocked and opens
    /// its menu. Otherwise it records the shortfall for the insufficient coins dialog: a fee of 500
    /// with 320 coins gives neededCoins = 180.
    /// </summary>
    void KOUnlockMethodCalled()
    {
        if (GameConstants.getCoins() >= GameConstants.suddenDeathTournamentEntryFees)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - GameConstants.suddenDeathTournamentEntryFees);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

            GameConstants.koUnlock(1);
            GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
            Destroy(transform.root.gameObject);

            // Destroy only takes effect at the end of the frame, so this unsubscribe still runs.
            // Removing the handler in both branches keeps a later confirm on another dialog from
            // charging again.
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= KOUnlockMethodCalled;

        }
        else
        {
            GameConstants.neededCoins = GameConstants.suddenDeathTournamentEntryFees - GameConstants.getCoins();
            InsufficientAmountDialogListener.descriptionText = "Insufficient Coins";
            Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= KOUnlockMethodCalled;
        }

    }

    public void exitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Wipes every PlayerPrefs key, including the daily challenge time, then reloads the main menu
    /// scene so Start reads the defaults again.
    /// </summary>
    public void ClearAllPlayerPreference()
    {
        PlayerPrefs.DeleteAll();
        ControllerScript.LoadMainMenuScene();
    }

    /// <summary>
    /// Adds a flat 500 coins to the stored balance.
    /// </summary>
    public void AdsCoins()
    {
        GameConstants.updateCoins(GameConstants.getCoins() + 500);
    }

    public void storeButtonClicked()
    {
        // The tag check keeps a second store menu from opening while one already exists.
        if (GameObject.FindGameObjectWithTag("StoreMenu") == null)
        {
            StoreMenuListener.state = StoreMenuListener.StoreMenuState.SELF_BUY;
            Instantiate(Resources.Load("Menus/StoreMenu"));
        }

    }
    public void careerButtonClicked()
    {
        GameConstants.mode = GameConstants.GameMode.SUDDEN_DEATH;
        GameModeManager.mode = GameModeManager.GameMode.TOURNAMENT;
        Instantiate(Resources.Load("Menus/CareerMenu"));
        Destroy(transform.root.gameObject);
    }
    public void EditPlayerButtonClicked()
    {

        MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
        Instantiate(Resources.Load("Menus/PlayerCustomizationMenu"));
        Destroy(transform.root.gameObject);
    }
    public void quickStartButtonClicked()
    {
        GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
        ControllerScript.isTorunament = false;
        MenuManager.state = MenuManager.MenuState.FIGHT_MENU;
        GameConstants.mode = GameConstants.GameMode.QUICK_MATCH;

        Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
        Destroy(transform.root.gameObject);
    }
    /// <summary>
    /// Saves newDate, the time taken in the last LateUpdate, as PlayDate; this starts the next 24
    /// hour wait. The next main menu to start reads that value in its Start.
    /// </summary>
    public void dailyChallenge()
    {
        GameModeManager.mode = GameModeManager.GameMode.DAILY_CHALLENGE;
        challengeAccepted = true;
        if (challengeAccepted == true)
        {
            string tempString = Convert.ToString(newDate);
            remainingTime.text = "Challenge Accepted...";
            PlayerPrefs.SetString("PlayDate", tempString);
        }
        ControllerScript.isTorunament = false;
        MenuManager.state = MenuManager.MenuState.FIGHT_MENU;
        GameConstants.mode = GameConstants.GameMode.DAILY_CHALLENGE;

        Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
        Destroy(transform.root.gameObject);
    }
    public void mapButtonClicked()
    {
        GameModeManager.mode = GameModeManager.GameMode.MAP;
        loadMapScene();
    }
    private void loadMapScene()
    {
        ControllerScript.isTorunament = false;
        MenuManager.state = MenuManager.MenuState.MAP_MENU;
        GameConstants.mode = GameConstants.GameMode.MAP;
        ControllerScript.LoadLevelMenuScene();
        Destroy(transform.root.gameObject);
    }
    public void tutorialButtonClicked()
    {
        GameModeManager.mode = GameModeManager.GameMode.TRAINING;
        // Without a team name, the player is sent to customization instead of training.
        if (ControllerScript.team1Name == string.Empty)
        {
            Instantiate(Resources.Load("Menus/PlayerCustomizationMenu"));
            Destroy(transform.root.gameObject);

        }
        else
        {
            ControllerScript.LoadTrainingScene();
        }
    }
    public void settingsButtonClicked()
    {
        Instantiate(Resources.Load("SubMenus/SettingsMenu"));

    }
    public void PlayerGymButtonClicked()
    {
        Instantiate(Resources.Load("Menus/PlayerGymMenu"));
        Destroy(transform.root.gameObject);
    }
    /// <summary>
    /// Sends the same OnMoreGames ad state as MoreGamesButtonClicked; the two differ only in the
    /// debug log.
    /// </summary>
    public void moreGamesButtonClicked()
    {
        Debug.Log("moreGamesButtonClicked");
        GameObject UIObject = GameObject.FindGameObjectWithTag("UI");
        if(UIObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            UIObject.GetComponent<AdController>().ChangeState();

        }
    }
    /// <summary>
    /// Same reset as ClearAllPlayerPreference.
    /// </summary>
    public void ResetEverything()
    {
        PlayerPrefs.DeleteAll();
        ControllerScript.LoadMainMenuScene();
    }
    public void RateUsButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
    }

    public void MoreGamesButtonClicked()
    {
        GameObject UIObject = GameObject.FindGameObjectWithTag("UI");
        if(UIObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            UIObject.GetComponent<AdController>().ChangeState();
        }
    }
    public void FacebookButtonClicked()
    {
        OpenFacebookPage();
    }
    public void LeaderboardButtonClicked()
    {

    }
    public void playerProgressButtonClicked()
    {
        Instantiate(Resources.Load("Menus/PlayerAchievementsMenu"));
        Destroy(transform.root.gameObject);
    }
    /// <summary>
    /// Gets the package manager through the UnityPlayer current activity and walks the list of
    /// installed packages, looking for an exact package name match. Returns false when no entry
    /// matches, including when the list is empty.
    /// </summary>
    private static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = appList.Call<int>("size");

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");

            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Opens the page in the installed app through its URL scheme when that app's package is
    /// present, and in the browser otherwise.
    /// </summary>
    public static void OpenFacebookPage()
    {
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://profile/000000000000000");
        }
        else
        {
            Application.OpenURL("http://facebook.com/example-page");
        }
    }
    public void languageButtonClicked()
    {
        Instantiate(Resources.Load("Menus/LanguageSettings"));
        Destroy(transform.root.gameObject);
    }

    /// <summary>
    /// Unlike playerProgressButtonClicked, this also sets MenuManager.state to the achievement
    /// menu.
    /// </summary>
    public void OpenPlayerAchievementMenu()
    {
        Instantiate(Resources.Load("Menus/PlayerAchievementsMenu"));
        MenuManager.state = MenuManager.MenuState.ACHIEVEMENT_MENU;
        Destroy(transform.root.gameObject);
    }

    public void ChampionShipButtonClicked()
    {
        if (GameConstants.isWC_Unlocked() == 1)
        {
            GameConstants.mode = GameConstants.GameMode.WORLDCUP;
            GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
            MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
            Instantiate(Resources.Load("Menus/wcGroupStage"));
            Destroy(transform.root.gameObject);
        }
        else
        {
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked += wcUnlockMethodCalled;
            MatchFeeDialogListener.descriptionText = "" + GameConstants.wcTournamentEntryFees;
            MatchFeeDialogListener.winningPrizeValue = "" + GameConstants.coinsToWinCup;
            MatchFeeDialogListener.rewardValue = "x    " + GameConstants.totalCoinEarnWCMatchWin;
            MatchFeeDialogListener.enableCloseButton = true;
            Instantiate(Resources.Load("SubMenus/EntryFeeDialog"));
        }

    }
    /// <summary>
    /// Same flow as KOUnlockMethodCalled but with the world cup fee. It also sets MenuManager.state
    /// for the world cup menu.
    /// </summary>
    void wcUnlockMethodCalled()
    {
        if (GameConstants.getCoins() >= GameConstants.wcTournamentEntryFees)
        {
            GameConstants.updateCoins(GameConstants.getCoins() - GameConstants.wcTournamentEntryFees);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

            GameConstants.wcUnlock(1);
            GameConstants.mode = GameConstants.GameMode.WORLDCUP;
            GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
            MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
            Instantiate(Resources.Load("Menus/wcGroupStage"));
            Destroy(transform.root.gameObject);
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= wcUnlockMethodCalled;

        }
        else
        {
            GameConstants.neededCoins = GameConstants.wcTournamentEntryFees - GameConstants.getCoins();
            InsufficientAmountDialogListener.descriptionText = "Insufficient Coins";
            Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
            MatchFeeDialogListener.AlertDialogConfirmButtonClicked -= wcUnlockMethodCalled;
        }

    }
}
