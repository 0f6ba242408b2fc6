using UnityEngine;

/// <summary>
/// Game-wide values shared by the menus and the match. Statics live for the whole app run; what the
/// player earns or chooses (coins, team, kit, stats, unlocks, tournament progress, language) is
/// kept in PlayerPrefs and read back through the functions below.
/// </summary>
public class GameConstants {

	public enum GameMode {
		QUICK_MATCH,
		DAILY_CHALLENGE,
		MAP,
		SUDDEN_DEATH,
		WORLDCUP,
		LEAGUE,
		TUTORIAL,
		CLASSIC
	}
	public static GameMode mode;

	public enum Winner {
		PLAYER,
		AI,
		DRAW
	}
	public static Winner winner;

	//* where a rewarded video was started from
	public enum AdRewardStates {
		Header,
		Insufficient
	}
	public static AdRewardStates rewardCurrentState;

	//* player stats, 0 to 90 in steps of 10; 20 is the base the match's speed formula starts from
	public static int PLAYER_SPEED_VALUE = 20;
	public static int PLAYER_DEFENCE_VALUE = 20;
	public static int PLAYER_ATTACK_VALUE = 20;
	public static int PLAYER_KICK_VALUE = 20;
	public static int PLAYER_PERFORMANCE_VALUE = 20;

	//* opponent stats, set by ControllerScript.getTeamNameInt for the team being played
	public static int ENEMY_DEFENCE_VALUE = 50;
	public static int ENEMY_SPEED_VALUE = 50;
	public static int ENEMY_ATTACK_VALUE = 55;
	public static int ENEMY_QUICKNESS_VALUE = 45;
	public static int ENEMY_KICK_VALUE = 54;

	//* coins still missing, shown by the insufficient-coins dialog
	public static int neededCoins;

	//* Localization language names, in the order of LanguageMenuListeners' buttons
	public static string[] lang = new string[] { "English", "French", "Chinese", "Arabic", "Spanish", "German", "Japanese", "Russian", "Italian", "Portuguese", "Korean" };

	public static int MapLevelNo = 1;
	public static bool isHalfTimeAnimationRunning = false;
	//* wins left before the player level goes up
	public static int matchesNeedToUpgradeLevel = 5;
	public static int currentRound = 1;

	//* entry fees and prizes, in coins
	public static int suddenDeathTournamentEntryFees = 500;
	public static int wcTournamentEntryFees = 1000;
	public static int leaguaeEntryFees = 1500;
	public static int coinsToWinSuddenDeathTournament = 2000;
	public static int coinsToWinCup = 3000;
	public static int coinsToWinLeaguae = 4000;
	public static int totalCoinEarnKOMatchWin = 100;
	public static int totalCoinEarnWCMatchWin = 150;

	static int startingCoins = 500;

	//* sudden death (knockout): match numbers run from 1, so matchNumber - 1 matches are won
	public static int suddenDeathMatchNumber = 1;
	public static int suddenDeathTotalMatches = 8;
	public static int isSuddenMatchWinner = 0;

	//* world cup: group matches and knockout matches played
	public static int wcMatchNumber = 0;
	public static int wcknockoutMatch = 0;

	//* league: match numbers run from 1
	public static int leaguaeMatchNumber = 1;

	public static string shareFacebook = "http://facebook.com/example-page";
	public static string ratepopubUrl = "https://play.google.com/store/apps/details?id=" + AdConstants.packageName;

	//* coins
	public static int getCoins(){
		return PlayerPrefs.GetInt ("coins", startingCoins);
	}

	//* stores the new coin balance (callers pass getCoins() plus or minus the change)
	public static void updateCoins(int coins){
		PlayerPrefs.SetInt ("coins", coins);
		PlayerPrefs.Save ();
	}

	//* loads the player's team into ControllerScript.team1 and team1Name; an empty name means none chosen yet
	public static void loadMySelectedTeam(){
		ControllerScript.team1 = PlayerPrefs.GetInt ("mySelectedTeam", 0);
		ControllerScript.team1Name = PlayerPrefs.GetString ("mySelectedTeamName", string.Empty);
	}

	public static void saveMySelectedTeam(){
		PlayerPrefs.SetInt ("mySelectedTeam", ControllerScript.team1);
		PlayerPrefs.SetString ("mySelectedTeamName", ControllerScript.team1Name);
		PlayerPrefs.Save ();
	}

	//* the club name saved by the customization menu; until one is saved, the team's name
	public static string getClubName(){
		return PlayerPrefs.GetString ("clubName", PlayerPrefs.GetString ("mySelectedTeamName", string.Empty));
	}

	//* name and age saved by the profile menu; an empty name means a first-time profile
	public static string getPlayerName(){
		return PlayerPrefs.GetString ("playerName", string.Empty);
	}

	public static string getPlayerAge(){
		return PlayerPrefs.GetString ("playerAge", string.Empty);
	}

	//* kit: shirts 1 to 12, skins and shoes 1 to 6
	public static int loadPlayerShirt(){
		return PlayerPrefs.GetInt ("playerShirt", 1);
	}

	public static void savePlayerShirt(int shirt){
		PlayerPrefs.SetInt ("playerShirt", shirt);
		PlayerPrefs.Save ();
	}

	public static int loadPlayerSkin(){
		return PlayerPrefs.GetInt ("playerSkin", 1);
	}

	public static void savePlayerSkin(int skin){
		PlayerPrefs.SetInt ("playerSkin", skin);
		PlayerPrefs.Save ();
	}

	public static int loadPlayerShoes(){
		return PlayerPrefs.GetInt ("playerShoes", 1);
	}

	public static void savePlayerShoes(int shoes){
		PlayerPrefs.SetInt ("playerShoes", shoes);
		PlayerPrefs.Save ();
	}

	//* gloves and body, 1 to 5
	public static int getSelectedGloves(){
		return PlayerPrefs.GetInt ("selectedGloves", 1);
	}

	public static void setSelectedGloves(int gloves){
		PlayerPrefs.SetInt ("selectedGloves", gloves);
		PlayerPrefs.Save ();
	}

	public static int getSelectedBody(){
		return PlayerPrefs.GetInt ("selectedBody", 1);
	}

	public static void setSelectedBody(int body){
		PlayerPrefs.SetInt ("selectedBody", body);
		PlayerPrefs.Save ();
	}

	//* player stats
	public static void loadAllPlayerGymValues(){
		PLAYER_SPEED_VALUE = PlayerPrefs.GetInt ("playerSpeed", 20);
		PLAYER_DEFENCE_VALUE = PlayerPrefs.GetInt ("playerDefence", 20);
		PLAYER_ATTACK_VALUE = PlayerPrefs.GetInt ("playerAttack", 20);
		PLAYER_KICK_VALUE = PlayerPrefs.GetInt ("playerKick", 20);
		PLAYER_PERFORMANCE_VALUE = PlayerPrefs.GetInt ("playerPerformance", 20);
	}

	public static void setSpeed(){
		PlayerPrefs.SetInt ("playerSpeed", PLAYER_SPEED_VALUE);
		PlayerPrefs.Save ();
	}

	public static void setDefence(){
		PlayerPrefs.SetInt ("playerDefence", PLAYER_DEFENCE_VALUE);
		PlayerPrefs.Save ();
	}

	public static void setAttack(){
		PlayerPrefs.SetInt ("playerAttack", PLAYER_ATTACK_VALUE);
		PlayerPrefs.Save ();
	}

	public static void setKick(){
		PlayerPrefs.SetInt ("playerKick", PLAYER_KICK_VALUE);
		PlayerPrefs.Save ();
	}

	public static void setPerformance(){
		PlayerPrefs.SetInt ("playerPerformance", PLAYER_PERFORMANCE_VALUE);
		PlayerPrefs.Save ();
	}

	//* paid modes: 1 once unlocked, else 0
	public static int isKO_Unlocked(){
		return PlayerPrefs.GetInt ("KO_Unlocked", 0);
	}

	public static void koUnlock(int flag){
		PlayerPrefs.SetInt ("KO_Unlocked", flag);
		PlayerPrefs.Save ();
	}

	public static int isWC_Unlocked(){
		return PlayerPrefs.GetInt ("WC_Unlocked", 0);
	}

	public static void wcUnlock(int flag){
		PlayerPrefs.SetInt ("WC_Unlocked", flag);
		PlayerPrefs.Save ();
	}

	public static int isLeaguae_Unlocked(){
		return PlayerPrefs.GetInt ("Leaguae_Unlocked", 0);
	}

	public static void leaguaeUnlock(int flag){
		PlayerPrefs.SetInt ("Leaguae_Unlocked", flag);
		PlayerPrefs.Save ();
	}

	//* named unlocks, e.g. "Opponent_3" or "Tutorial"
	public static bool isItemUnlocked(string item){
		return PlayerPrefs.GetInt (item, 0) == 1;
	}

	public static void unlockItem(string item){
		PlayerPrefs.SetInt (item, 1);
		PlayerPrefs.Save ();
	}

	//* match records, on the keys ControllerScript keeps
	public static int totalNumberOfMatchesWon(){
		return ControllerScript.totalNumberOfMatchesWon ();
	}

	public static int totalNumberOfMatchesPlayed(){
		return ControllerScript.totalNumberOfMatchesPlayed ();
	}

	//* counts a match as played, and as a daily challenge played in that mode
	public static void recordAMatchPlay(){
		PlayerPrefs.SetInt ("MatchedPlayed", ControllerScript.totalNumberOfMatchesPlayed () + 1);
		if (mode == GameMode.DAILY_CHALLENGE) {
			PlayerPrefs.SetInt ("challengesPlayed", getTotalPlayedChallenges () + 1);
		}
		PlayerPrefs.Save ();
	}

	public static int getTotalWinsChallenges(){
		return PlayerPrefs.GetInt ("challengesWon", 0);
	}

	public static int getTotalPlayedChallenges(){
		return PlayerPrefs.GetInt ("challengesPlayed", 0);
	}

	//* the store's item that removes ads
	public static string removeAdsItemId = AdConstants.packageName + ".removeads";

	//* ads stay on until a remove-ads purchase is recorded
	public static bool shouldDisplayAds(){
		return PlayerPrefs.GetInt ("RemoveAds", 0) == 0;
	}

	//* only the store's purchase or restore of removeAdsItemId calls this
	public static void recordRemoveAdsPurchase(){
		PlayerPrefs.SetInt ("RemoveAds", 1);
		PlayerPrefs.Save ();
	}

	//* language, as an index into lang
	public static int loadMyLanguage(){
		return PlayerPrefs.GetInt ("myLanguage", 0);
	}

	public static void saveMyLanguage(int index){
		PlayerPrefs.SetInt ("myLanguage", index);
		PlayerPrefs.Save ();
	}

	//* sudden death progress
	public static void LoadSuddenDeathTournament(){
		suddenDeathMatchNumber = PlayerPrefs.GetInt ("suddenDeathMatchNumber", 1);
		isSuddenMatchWinner = PlayerPrefs.GetInt ("isSuddenMatchWinner", 0);
	}

	public static void SuddenDeathQuitAndResetStaticVariables(){
		suddenDeathMatchNumber = 1;
		isSuddenMatchWinner = 0;
		PlayerPrefs.SetInt ("suddenDeathMatchNumber", suddenDeathMatchNumber);
		PlayerPrefs.SetInt ("isSuddenMatchWinner", isSuddenMatchWinner);
		PlayerPrefs.Save ();
	}

	//* world cup progress
	public static void wcLoadtournamentStaticVariablesValue(){
		wcMatchNumber = PlayerPrefs.GetInt ("wcMatchNumber", 0);
		wcknockoutMatch = PlayerPrefs.GetInt ("wcknockoutMatch", 0);
	}

	public static void wcQuitAndResetStaticVariables(){
		wcMatchNumber = 0;
		wcknockoutMatch = 0;
		PlayerPrefs.SetInt ("wcMatchNumber", wcMatchNumber);
		PlayerPrefs.SetInt ("wcknockoutMatch", wcknockoutMatch);
		PlayerPrefs.Save ();
	}

	//* league progress
	public static void LoadleaguaeStaticVariablesValue(){
		leaguaeMatchNumber = PlayerPrefs.GetInt ("leaguaeMatchNumber", 1);
	}

	public static void leaguaeQuitAndResetStaticVariables(){
		leaguaeMatchNumber = 1;
		PlayerPrefs.SetInt ("leaguaeMatchNumber", leaguaeMatchNumber);
		PlayerPrefs.Save ();
	}

	//* ends every tournament in progress
	public static void resetTournaments(){
		SuddenDeathQuitAndResetStaticVariables ();
		wcQuitAndResetStaticVariables ();
		leaguaeQuitAndResetStaticVariables ();
	}
}
