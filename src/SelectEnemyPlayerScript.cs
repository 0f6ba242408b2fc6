/*
 * Drives the versus screen before a match. It picks an opponent number; shows that opponent's
 * name, flag, rank and price; sets the match time factor; textures both teams' uniform materials;
 * and hands the choice to ControllerScript when the match starts. Awake chooses playerNum from the
 * game mode and calls InstantiateEnemy to refresh the labels. The up and down buttons cycle
 * playerNum through 1 to 8 and refresh the labels, price, localization and uniforms, and Start
 * applies the uniforms once. Shared state lives in static ControllerScript and GameConstants
 * fields, notably ControllerScript.team2, which several paths read and write.
 */
using UnityEngine;

public class SelectEnemyPlayerScript : MonoBehaviour {
	public UILabel team1Name;
	public UILabel team2Name;
	public GameObject buyButtonWidget;
	public UILabel playerPriceLabel;
	public UISprite team1Flag;
	public UISprite team2Flag;
	/// <summary>
	/// Current opponent number. The buttons keep it within 1 to 8; it also indexes unlockEnemyPrice
	/// and names the Opponent_ unlock item.
	/// </summary>
	int playerNum = 8;

	public UILabel RankLabel;

	public Material opponentPlayerShirt;
	public Material opponentPlayerShoe;
	public Material opponentPlayerSkin;
	public Material playerShirt;
	public Material playerSkin;
	public Material playerShoes;

	public GameObject enemyPlayerPool;
	private int randonmAnimationCount;
	private int playerPrice;
	public AudioClip swipeSound;
	public GameObject nextButton;
	public GameObject PlayerChangeButtons;
	public Material opponentsShortsMaterial;
	public UILabel timeLabel;



	/// <summary>
	/// Runs before Start, so playerNum and ControllerScript.team2 are already set when
	/// SetTeamUniform reads them.
	/// </summary>
	void Awake(){
	
		GameConstants.loadMySelectedTeam ();
		buyButtonWidget.SetActive (false);
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;



		if (GameConstants.mode == GameConstants.GameMode.QUICK_MATCH) {

			PlayerChangeButtons.SetActive(true);
			playerNum = 8;


			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			// The key is set to the raw team name and the language is reloaded, so the label shows
			// the localized form of that name.
			team2Name.GetComponent<UILocalize>().key = team2Name.text;
			Localization.LoadAndSelect( Localization.language );


			
			// InstantiateEnemy below sets the rank label again, from playerNum or the URU rule.
			RankLabel.text = ""+playerNum;
			
			team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
			
			InstantiateEnemy();

		} else if(GameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH){

			PlayerChangeButtons.SetActive(false);
			team2Name.text		= 	ControllerScript.getTeamNameInt(ControllerScript.team2);
			// Tournament modes take the opponent already stored in ControllerScript.team2 and hide
			// the change buttons, so the choice can't be altered here.
			playerNum = ControllerScript.team2;
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
			InstantiateEnemy();
		
		}else if(GameConstants.mode == GameConstants.GameMode.WORLDCUP){
		
			PlayerChangeButtons.SetActive(false);
			team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
			playerNum = ControllerScript.team2;
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			InstantiateEnemy();

			
		}else if(GameConstants.mode == GameConstants.GameMode.LEAGUE){

			PlayerChangeButtons.SetActive(false);

			Debug.Log(" controller scipt team 2 is.  "+ControllerScript.team2);
			team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
			playerNum = ControllerScript.team2;
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			InstantiateEnemy();
			
		} else if(GameConstants.mode == GameConstants.GameMode.MAP){
			PlayerChangeButtons.SetActive(false);
			// Map mode wraps the level number with % 12 for the name, e.g. level 14 gives team 2,
			// while the rank label shows the raw 14.
			playerNum = GameConstants.MapLevelNo;
			team2Name.text = ControllerScript.getTeamNameInt(playerNum % 12);
			team2Name.GetComponent<UILocalize>().key = team2Name.text;
			Localization.LoadAndSelect( Localization.language );
			
			RankLabel.text = ""+playerNum;

			InstantiateEnemy();

		} else if(GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE){
			PlayerChangeButtons.SetActive(false);
			// Integer Random.Range excludes the upper bound, so this picks 1 to 12.
			playerNum = Random.Range(1, 13);
			team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			RankLabel.text = ""+playerNum;
			InstantiateEnemy();
		}


		// Own-team labels are filled for every mode after the opponent branch.
		team1Name.text = GameConstants.getClubName();
		team1Flag.spriteName = ControllerScript.team1Name;
		// The label holds a plain integer that increaseTime and decreaseTime parse back.
		timeLabel.text = ControllerScript.getGamePlayTimeFactor().ToString();
	}

	/// <summary>
	/// Creates no object. It refreshes the opponent name, flag and rank labels from playerNum, and
	/// in quick match or daily challenge also stores playerNum into ControllerScript.team2. It
	/// checks GameModeManager.mode, not the GameConstants.mode used by Awake.
	/// </summary>
	private void InstantiateEnemy( ){
		
		if(GameModeManager.mode == GameModeManager.GameMode.LEAGUE){
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
			team2Flag.spriteName = ControllerScript.getTeamNameInt(playerNum);
		} else if(GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH || GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE){
			ControllerScript.team2 = playerNum;
			team2Name.text = ControllerScript.getTeamNameInt(playerNum);
		}
		// The flag sprite name always ends up equal to the displayed team name text, whatever the
		// branches above set.
		team2Flag.spriteName = team2Name.text;
		
		// A team named URU shows rank 9; every other team shows playerNum.
		if(team2Name.text=="URU"){
			RankLabel.text="9";
		}else{
			RankLabel.text = ""+playerNum;
		}
	}
	// Use this for initialization
	void Start () {
		SetTeamUniform();
	}
	void Update () {
		
	}

//button up clicked for enemy player
	public void buttonUpClicked(){
		// Up lowers the number and wraps at the bottom, e.g. 3 becomes 2 and 1 becomes 8.
		if (playerNum > 1) {
			playerNum--;
			InstantiateEnemy();
			updateEnemyPrice();

			updateLanguage();
		} 
		else {

			playerNum = 8;
			updateEnemyPrice();
			InstantiateEnemy();
			
			updateLanguage();
		}

		if (playerNum != 8) {
			if(GameConstants.isItemUnlocked("Opponent_"+playerNum)){
				buyButtonWidget.SetActive(false);
			}else{
				buyButtonWidget.SetActive(true);
			}
		}else{
			buyButtonWidget.SetActive(false);
		}
		buyButtonWidget.SetActive(false);
		// Each change re-rolls the opponent's uniform textures.
		SetTeamUniform ();
	}
//button down clicked for enemy player
	public void buttonDownClicked(){
		// Down raises the number and wraps at the top, e.g. 8 becomes 1.
		if (playerNum < 8) {
			playerNum++;
			InstantiateEnemy();

			updateEnemyPrice();
			
			updateLanguage();
		} 
		else {
			playerNum = 1;
			updateEnemyPrice();
			InstantiateEnemy();
			updateLanguage();
		}
		if (playerNum != 8) {
			
			if(GameConstants.isItemUnlocked("Opponent_"+playerNum)){

				buyButtonWidget.SetActive(false);
			}else{

				buyButtonWidget.SetActive(true);
			}
		}else{
			buyButtonWidget.SetActive(false);
		}
		buyButtonWidget.SetActive(false);
		SetTeamUniform ();
	}
	/// <summary>
	/// Stores the current choice in ControllerScript.team2 and refreshes name and flag without
	/// touching rank or price.
	/// </summary>
	public void updateTeam(){
		ControllerScript.team2=playerNum;
		team2Name.text  = ControllerScript.getTeamNameInt(playerNum);
		team2Flag.spriteName  = ControllerScript.getTeamNameInt(playerNum);
	}
	// function called when Start Match button clicked
	public void startMatchButtonClicked(){
		// team2 is written before the scene load so later readers, such as
		// EnemyInstantiationScript, see the chosen opponent.
		ControllerScript.team2=playerNum;

		ControllerScript.LoadGamePlayScene();
		// Destroy prefab game object
		Object.Destroy(transform.root.gameObject);
	}
	// function called when back button clicked
	public void backButtonClicked(){
		// Returns to the menu for the current mode; map mode loads a scene instead, and any other
		// mode only destroys this menu.
		if (GameConstants.mode == GameConstants.GameMode.QUICK_MATCH || GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE) {
			Object.Instantiate(Resources.Load("Menus/MainMenu"));
		} else if(GameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH){	
			Object.Instantiate(Resources.Load("Menus/SuddenDeathTournament"));		
		}else if(GameConstants.mode == GameConstants.GameMode.LEAGUE){	
			Object.Instantiate(Resources.Load("Menus/LeaguaeLevelsMenu"));		
		}else if(GameConstants.mode == GameConstants.GameMode.WORLDCUP){	
			Object.Instantiate(Resources.Load("Menus/wcGroupStage"));		
		} else if(GameConstants.mode == GameConstants.GameMode.MAP){
			ControllerScript.LoadLevelMenuScene();
		}
		// Destroy prefab game object
		Object.Destroy(transform.root.gameObject);
	}
	
	// function which is called when player wants to buy new opponent
	public void buyButtonClicked(){
		// With enough coins it deducts playerPrice, refreshes the header, unlocks Opponent_N and
		// hides the button. Otherwise it records the shortfall, e.g. price 300 with 120 coins
		// gives neededCoins 180, and opens the insufficient coins dialog.
		if (GameConstants.getCoins() >= playerPrice) {

			GameConstants.updateCoins(GameConstants.getCoins()-playerPrice);
			
			// update coins label on menu header
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener>().updateCoins ();
			
			
			GameConstants.unlockItem("Opponent_"+playerNum);
			// hide buy button
			buyButtonWidget.SetActive(false);

		}else{

			GameConstants.neededCoins = playerPrice - GameConstants.getCoins();

			// The handler unsubscribes itself when the dialog confirms, so each subscription lasts
			// for one confirmation.
			InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
			
			InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
			AlertDialogManager.enableCloseButton = true;				
			Object.Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
		}
	}

	void AlertDialogConfirmButtonClicked ()
	{
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}
	

	void updateEnemyPrice(){
		// playerNum 1 to 8 reads 400 down to 50 from the table; e.g. 1 gives 400 and 8 gives 50.
		playerPrice = itemsPriceMenu.unlockEnemyPrice[playerNum];
		playerPriceLabel.text = ""+playerPrice;
	}

	void updateLanguage(){
		team2Name.GetComponent<UILocalize>().key = team2Name.text;
		Localization.LoadAndSelect( Localization.language );
	}

	public void increaseTime(){
		// int.Parse throws if the label text is not an integer.
		int time = int.Parse(timeLabel.text);
		// Cycles 1 to 6, with 6 wrapping to 1.
		if (time < 6) {
			time = time + 1;
		} else {
			time = 1;
		}
		ControllerScript.setGamePlayTimeFactor (time);
		timeLabel.text = ""+time;
	}
	public void decreaseTime(){
		int time = int.Parse(timeLabel.text);
		// Cycles 6 down to 1, with 1 wrapping to 6.
		if (time > 1) {
			time = time - 1;
		} else {
			time = 6;
		}
		ControllerScript.setGamePlayTimeFactor (time);
		timeLabel.text = ""+time;
	}
	/// <summary>
	/// Textures the player's shirt, skin and shoes from saved choices. It then gives the opponent a
	/// shirt, skin and shoes, each picked so its number differs from the player's.
	/// </summary>
	private void SetTeamUniform(){
		
		playerShirt.mainTexture = Resources.Load ("Textures/Leagues/Shirts/Shirt_"+GameConstants.loadPlayerShirt()) as Texture2D;
		playerSkin.mainTexture = Resources.Load ("Textures/Skins/Skin_"+GameConstants.loadPlayerSkin()) as Texture2D;
		playerShoes.mainTexture = Resources.Load ("Textures/Shoes/Shoe_"+GameConstants.loadPlayerShoes()) as Texture2D;

		// Integer Random.Range excludes the upper bound: shirts 1 to 12, skins and shoes 1 to 6.
		int index = Random.Range( 1, 13);
		if (GameModeManager.mode == GameModeManager.GameMode.MAP) {
			// Maps the level number to 1 to 12, with multiples of 12 giving 12; e.g. level 25
			// gives 1 and level 24 gives 12.
			index = GameConstants.MapLevelNo%12;
			if(index==0){
				index = 12;
			}
			// If team2 is 10 or less and not the player's shirt, the opponent wears shirt team2.
			// Otherwise the mapped index is kept and re-rolled only while it equals the player's
			// shirt.
			if(ControllerScript.team2<=10 && ControllerScript.team2!=GameConstants.loadPlayerShirt()){
				index = ControllerScript.team2;
			}else{
				while(index==GameConstants.loadPlayerShirt()){
					index =Random.Range( 1, 13);
				}
			}
		}else if (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE) {
			index = playerNum;
			if(ControllerScript.team2<=10 && ControllerScript.team2!=GameConstants.loadPlayerShirt()){
				index = ControllerScript.team2;
			}else{
				while(index==GameConstants.loadPlayerShirt()){
					index =Random.Range( 1, 13);
				}
			}
		}else{
			index =Random.Range( 1, 13);
			if(ControllerScript.team2<=10 && ControllerScript.team2!=GameConstants.loadPlayerShirt()){
				index = ControllerScript.team2;
			}else{
				while(index==GameConstants.loadPlayerShirt()){
					index =Random.Range( 1, 13);
				}			
			}
		}
		opponentPlayerShirt.mainTexture = Resources.Load ("Textures/Leagues/Shirts/Shirt_"+index) as Texture2D;

		index = Random.Range(1, 7);
		// Re-rolls until the skin differs from the player's.
		while(index == GameConstants.loadPlayerSkin() ){
			index = Random.Range(1, 7);;
		}
		opponentPlayerSkin.mainTexture = Resources.Load ("Textures/Skins/Skin_"+index) as Texture2D;

		index = Random.Range(1, 7);
		while(index == GameConstants.loadPlayerShoes()){
			
			index = Random.Range(1, 7);;
		}
		opponentPlayerShoe.mainTexture = Resources.Load ("Textures/Shoes/Shoe_"+index) as Texture2D;
		
	}
	/// <summary>
	/// Puts the pool 58 units to the right. iTween then slides it to the local origin over 2
	/// seconds after a 0.2 second delay, ignoring time scale so it moves even with Time.timeScale
	/// at 0.
	/// </summary>
	void tranformEnemyPool(){
		// animate the enemy pool to enter from right
		enemyPlayerPool.transform.position = new Vector3(58,0,0);
		iTween.MoveTo (enemyPlayerPool, iTween.Hash ("x", 0, "y", 0, "z", 0, "Time", 2f, "delay",0.2f, "isLocal", true, "ignoretimescale" ,true));
	}

}
