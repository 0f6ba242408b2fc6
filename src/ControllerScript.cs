using UnityEngine;

//controls whole scene, eg: transition from one scene to another
public class ControllerScript : MonoBehaviour {
	/// <summary>
	/// Static fields live for the whole app run and survive scene loads, so menus and the match
	/// scene share them.
	/// </summary>
	public static int team1;//stores current team selected
	public static int team2;
	public static string team1Name;
	public static string myPlayerName = "";
	public static string tournamentPlaayingTeam = "";
	public static bool isTorunament;
	public static bool isGameEnd=false;
	public static int rateCount =1;

	public static string[] clubTeamName = new string[] { "RMD","DTN","BYN","BAR","MNO","JVS","ATL","LCS","ARS","PRS","MNC","NPL" };
	public static string[] internationalTeams = new string[] {"RMD","DTN","BYN","BAR","MNO","JVS","ATL","LCS","ARS","PRS","MNC","NPL"};
	public static string[] getArrayOfTopInternationalTeams = new string[] {"RMD","DTN","BYN","BAR","MNO","JVS","ATL","LCS","ARS","PRS","MNC","NPL"};

	public static bool sprintEnabled = false;
	public static bool powerEnabled = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//*This function is invoked by ji to load game scene
	public static void LoadGamePlayScene(){
		// Time scale is reset first, because a paused game may have left it at zero and the
		// loading menu and new scene would otherwise not advance.
		Time.timeScale = 1f;
		Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		// The loading menu is created before the async load so it is visible while the scene
		// streams in.
		Application.LoadLevelAsync("Football_Match");
	}
	
	//*This function is invoked by ji to load main menu scene
	public static void LoadMainMenuScene(){
		Time.timeScale = 1f;
		Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		Application.LoadLevelAsync("MainMenuScene");
	}

	public static void LoadLevelMenuScene(){
		Time.timeScale = 1f;
		Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		Application.LoadLevelAsync("MapScene");
	}

	public static void LoadVictoryMenuScene(){
		Time.timeScale = 1f;
		Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		Application.LoadLevelAsync("Victory Scene");
	}

	public static void displayTutorial ()
	{
		team2 = 1;
		GameConstants .mode =GameConstants.GameMode.TUTORIAL;
		LoadGamePlayScene ();
	}

	//* returns the list of club teams 
	public static string[] getArrayOfClubTeams(){
		
		return new string[] { "RMD","DTN","BYN","BAR","MNO","JVS","ATL","LCS","ARS","PRS","MNC","NPL" };
	}
	
	public static string[] getArrayOfLeagueTeams(){
		
		return new string[] { "RMD","DTN","BYN","BAR","MNO","JVS","ATL","LCS","ARS","PRS","MNC","NPL" };
	}

	public static string[] getArrayOfPlayerNames(){
		return new string[] { "Francious", "Ali", "Jack", "Shang", "George", "Ahmed", "Angelo", "Bruce", "Craig"};
	}
	
	
	//*function toggles facebook sharing on of off
	public static void toggleFacebookSharingOnOff(int flag){

		//Saving facebook sharing preference

		PlayerPrefs.SetInt("FacebookSharing", flag);

		//Saving Player Preferences

		PlayerPrefs.Save ();
	}
	
	//*function tells whether facebook sharing is enabled or not
	public static bool isFacebookSharingEnabled(){
		// Sharing, sound and snow all default to enabled when no preference has been saved yet.
		return (PlayerPrefs.GetInt ("FacebookSharing", 1) == 1);
	}
	
	//*function toggles sound on of off
	public static void toggleSoundOnOff(bool shouldSoundEnabled){
		if (shouldSoundEnabled) {
			//Saving Music Preferences
			PlayerPrefs.SetInt("soundEnabled", 1);
			//sound on therefore playing sound
			SoundEffectManager.instance.playMenuBackgroundSound();
		}
		else {
			//Saving Music Preferences
			PlayerPrefs.SetInt("soundEnabled", 0);
			//sound off therefore stopping sound
			SoundEffectManager.instance.stopMenuBackgroundSound();
		}	
		//Saving Player Preferences
		PlayerPrefs.Save ();
	}
	
	//*function tells whether sound is enabled or not
	public static bool isSoundOn(){
		return (PlayerPrefs.GetInt ("soundEnabled", 1) == 1);
	}
	
	//*function toggles snow on of off
	public static void toggleSnowOnOff(bool shouldSnowEnabled){
		if (shouldSnowEnabled) 
		{
			PlayerPrefs.SetInt ("snowEnabled", 1);
		}
		else {
			PlayerPrefs.SetInt ("snowEnabled", 0);
		}
		PlayerPrefs.Save ();
	}
	
	//*function tells whether snow is enabled or not
	public static bool isSnowOn(){
		return (PlayerPrefs.GetInt ("snowEnabled", 1) == 1);
	}
	
	//*function tells whether first match has been played or not
	public static bool isPlayingFirstTime(){
		// Defaults to false until playedFirstTime stores 1 after the first match.
		return (PlayerPrefs.GetInt ("FirstMatch", 0)==1);
	}
	
	//*function returns whether user has rated app or not
	public static bool hasUserRatedApp(){
		return (PlayerPrefs.GetInt ("isAppRate", 0)==1);
	}
	
	//*function user has rated app
	public static void userHasRatedApp(){
		PlayerPrefs.SetInt("isAppRate", 1);
		PlayerPrefs.Save ();
	}

	//*function to user has played 1 match
	public static void playedFirstTime(){
		PlayerPrefs.SetInt ("FirstMatch", 1);
		PlayerPrefs.Save ();
	}
	
	//* function to subbmit score
	public static void submitScoreToLeaderBoard(int score, string leaderboard_key){
	}
	
	
	//*function to display leaderboard
	public static void displayLeaderBoard(string leaderboard_key){
	}
	
	//*Function to get number of match played
	public static int totalNumberOfMatchesPlayed(){
		return PlayerPrefs.GetInt ("MatchedPlayed", 0);
	}

	//*Function to get messages for social sharing
	public static string getSocialSharingMessage(){
		return "wow";
	}

	//*Function to get number of match won
	public static int totalNumberOfMatchesWon(){
		return PlayerPrefs.GetInt ("MatchedWon", 0);
	}

	//*Function to file of match won
	public static void recordAMatchWon(){
		// Reads the saved count and stores it plus one, e.g. 7 wins becomes 8, then saves at once
		// so the count is kept if the app closes.
		int matchWon = totalNumberOfMatchesWon() + 1;
		PlayerPrefs.SetInt ("MatchedWon", matchWon);
		PlayerPrefs.Save ();
	}

	//* returns name of country of a number
	public static string getTeamNameInt(int TeamNumber){
		// Besides returning the short team name, this sets the static enemy strength values for
		// the given team number; numbers outside 0 to 12 leave the previous values in place.
		string teamName = string.Empty;

		switch(TeamNumber)
		{
			case 11:
				GameConstants.ENEMY_DEFENCE_VALUE = 90;
				GameConstants.ENEMY_SPEED_VALUE = 90;
				GameConstants.ENEMY_ATTACK_VALUE = 90;
				GameConstants.ENEMY_QUICKNESS_VALUE = 40;
				GameConstants.ENEMY_KICK_VALUE = 100;
				break;
			case 10:
				GameConstants.ENEMY_DEFENCE_VALUE = 80;
				GameConstants.ENEMY_SPEED_VALUE = 80;
				GameConstants.ENEMY_ATTACK_VALUE = 80;
				GameConstants.ENEMY_QUICKNESS_VALUE = 45;
				GameConstants.ENEMY_KICK_VALUE = 90;
				break;
			case 9:
				GameConstants.ENEMY_DEFENCE_VALUE = 75;
				GameConstants.ENEMY_SPEED_VALUE = 70;
				GameConstants.ENEMY_ATTACK_VALUE = 70;
				GameConstants.ENEMY_QUICKNESS_VALUE = 50;
				GameConstants.ENEMY_KICK_VALUE = 80;
				break;
			case 8:
				GameConstants.ENEMY_DEFENCE_VALUE = 65;
				GameConstants.ENEMY_SPEED_VALUE = 60;
				GameConstants.ENEMY_ATTACK_VALUE = 60;
				GameConstants.ENEMY_QUICKNESS_VALUE = 55;
				GameConstants.ENEMY_KICK_VALUE = 70;
				break;
			case 7:
				GameConstants.ENEMY_DEFENCE_VALUE = 55;
				GameConstants.ENEMY_SPEED_VALUE = 50;
				GameConstants.ENEMY_ATTACK_VALUE = 60;
				GameConstants.ENEMY_QUICKNESS_VALUE = 60;
				GameConstants.ENEMY_KICK_VALUE = 60;
				break;
			case 6:
				GameConstants.ENEMY_DEFENCE_VALUE = 50;
				GameConstants.ENEMY_SPEED_VALUE = 40;
				GameConstants.ENEMY_ATTACK_VALUE = 45;
				GameConstants.ENEMY_QUICKNESS_VALUE = 65;
				GameConstants.ENEMY_KICK_VALUE = 60;
				break;
			case 5:
				GameConstants.ENEMY_DEFENCE_VALUE = 50;
				GameConstants.ENEMY_SPEED_VALUE = 30;
				GameConstants.ENEMY_ATTACK_VALUE = 55;
				GameConstants.ENEMY_QUICKNESS_VALUE = 70;
				GameConstants.ENEMY_KICK_VALUE = 55;
				break;
			case 4:
				GameConstants.ENEMY_DEFENCE_VALUE = 45;
				GameConstants.ENEMY_SPEED_VALUE = 25;
				GameConstants.ENEMY_ATTACK_VALUE = 70;
				GameConstants.ENEMY_QUICKNESS_VALUE = 75;
				GameConstants.ENEMY_KICK_VALUE = 55;
				break;
			case 3:
				GameConstants.ENEMY_DEFENCE_VALUE = 40;
				GameConstants.ENEMY_SPEED_VALUE = 20;
				GameConstants.ENEMY_ATTACK_VALUE = 65;
				GameConstants.ENEMY_QUICKNESS_VALUE = 70;
				GameConstants.ENEMY_KICK_VALUE = 50;
				break;
			case 2:
				GameConstants.ENEMY_DEFENCE_VALUE = 50;
				GameConstants.ENEMY_SPEED_VALUE = 40;
				GameConstants.ENEMY_ATTACK_VALUE = 85;
				GameConstants.ENEMY_QUICKNESS_VALUE = 65;
				GameConstants.ENEMY_KICK_VALUE = 64;
				break;
			case 1:
				GameConstants.ENEMY_DEFENCE_VALUE = 50;
				GameConstants.ENEMY_SPEED_VALUE = 50;
				GameConstants.ENEMY_ATTACK_VALUE = 55;
				GameConstants.ENEMY_QUICKNESS_VALUE = 45;
				GameConstants.ENEMY_KICK_VALUE = 54;
				break;
			case 12:
				GameConstants.ENEMY_DEFENCE_VALUE = 82;
				GameConstants.ENEMY_SPEED_VALUE = 85;
				GameConstants.ENEMY_ATTACK_VALUE = 75;
				GameConstants.ENEMY_QUICKNESS_VALUE = 45;
				GameConstants.ENEMY_KICK_VALUE = 70;
				break;
			case 0:
				GameConstants.ENEMY_DEFENCE_VALUE = 80;
				GameConstants.ENEMY_SPEED_VALUE = 70;
				GameConstants.ENEMY_ATTACK_VALUE = 75;
				GameConstants.ENEMY_QUICKNESS_VALUE = 45;
				GameConstants.ENEMY_KICK_VALUE = 64;
				break;

		}

		//on every match team name changes from list of teams
		if(GameConstants.mode==GameConstants.GameMode.WORLDCUP
				||GameModeManager.mode==GameModeManager.GameMode.WORLDCUP
				||GameModeManager.mode==GameModeManager.GameMode.WCKNOCKOUTS
		    	||GameConstants.mode==GameConstants.GameMode.LEAGUE
		    	||GameModeManager.mode==GameModeManager.GameMode.LEAGUE)

		{
			// World cup and league modes index the team list directly, so TeamNumber must be
			// within 0 to 11.
			teamName = internationalTeams[TeamNumber];
		}
		else if(GameConstants.mode==GameConstants.GameMode.SUDDEN_DEATH
				|| GameModeManager.mode==GameModeManager.GameMode.SUDDEN_DEATH)
		{
			teamName = clubTeamName[TeamNumber];
		}

		else
		{
			// Other modes treat team numbers as 1-based: 1 maps to the first name and 12 to the
			// last; 0, which map level 12 passes as 12 % 12, maps to the last name as well.
			teamName = clubTeamName[(TeamNumber+11)%12];
		}

		return teamName;	
	}

	public static void setGamePlayTimeFactor(int factor)
	{
		PlayerPrefs.SetInt ("GamePlayTimeCounter", factor);
		PlayerPrefs.Save ();
	} 

	public static int getGamePlayTimeFactor()
	{
		// Defaults to 3 when no factor has been saved.
		return PlayerPrefs.GetInt ("GamePlayTimeCounter", 3);
	} 
	
	//*function tells whether every play is saved or not 
	public static bool isEveryPlayOn(){
		return (PlayerPrefs.GetInt ("isEveryPlayOn", 1)==1);
	}
	
	//*function toggles every play on or off
	public static void toggleisEveryPlayOnOff(int flag){
		PlayerPrefs.SetInt ("isEveryPlayOn", flag);
		PlayerPrefs.Save ();
	}

	//* function loads the training scene
	public static void LoadTrainingScene(){
		Time.timeScale = 1f;
		Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		Application.LoadLevelAsync("Training_Match");
	}

}
