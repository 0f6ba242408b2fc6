using UnityEngine;

public class CustomizePlayerMenuListener : MonoBehaviour {

	private int indexOfTeam1 = 0;
	private string[] arrayOfTeamLogo;
	
	private int selectedGlovesNumber=1;
	private int selectedBodyNumber=1;

	public Material glovesMaterial;
	public Material bodyMaterial;

	private int totalNumberOfGlovesTexture=5;
	private int totalNumberOfBodyTexture=5;
	
	// Use this for initialization
	void Start () {
		
		// Start from the saved gloves and body choices so the arrows cycle from what the player
		// last picked.
		selectedGlovesNumber = GameConstants.getSelectedGloves ();
		selectedBodyNumber = GameConstants.getSelectedBody ();
		
		//getting have teams name
		arrayOfTeamLogo = ControllerScript.getArrayOfClubTeams ();
		
		//play background music
		SoundEffectManager.instance.playMenuBackgroundSound ();
		
		//initially selecting first team
		if (ControllerScript.team1.Equals (string.Empty)) {
			ControllerScript.team1 = 1;
		}
	}

	//Down arrow is clicked, selecting down team
	public void downArrowClicked(){
		if (++indexOfTeam1 >= arrayOfTeamLogo.Length) {
			indexOfTeam1 = 0;
		}
	}

	//Up arror is clicked, select up team
	public void upArrowClicked(){
		if (--indexOfTeam1 < 0) {
			indexOfTeam1 = arrayOfTeamLogo.Length - 1;
		}
	}

	//next gloves is clicked
	public void nextGlovesArrowClicked(){
		// Gloves wrap through 1 to 5: next after 5 is 1, and previous before 1 is 5, matching the
		// gloves_1 to gloves_5 texture names.
		if (++selectedGlovesNumber> totalNumberOfGlovesTexture)
		{
			selectedGlovesNumber=1;
		}
		// Changing the shared material affects every object using it, not just this menu's
		// preview.
		glovesMaterial.mainTexture = Resources.Load ("Textures/Gloves/gloves_" + selectedGlovesNumber) as Texture2D;
	}

	//previous gloves is clicked
	public void backGlovesArrowClicked(){
		if (--selectedGlovesNumber < 1)
		{
			selectedGlovesNumber=totalNumberOfGlovesTexture;
		}
		glovesMaterial.mainTexture = Resources.Load ("Textures/Gloves/gloves_" + selectedGlovesNumber) as Texture2D;
	}

	//next body arrow is clicked
	public void nextBodyArrowClicked(){
		if (++selectedBodyNumber> totalNumberOfBodyTexture)
		{
			selectedBodyNumber=1;
		}
		bodyMaterial.mainTexture = Resources.Load ("Textures/Body/Body_" + selectedBodyNumber) as Texture2D;
	}
	
	//previous body arrow is clicked
	public void backBodyArrowClicked(){
		if (--selectedBodyNumber < 1)
		{
			selectedBodyNumber=totalNumberOfBodyTexture;
		}
		bodyMaterial.mainTexture = Resources.Load ("Textures/Body/Body_" + selectedBodyNumber) as Texture2D;
	}
	
	//backButtonClicked on team screen, display climb page
	public void backButtonClicked(){
		// Choices are saved when leaving through the back or the next button.
		GameConstants.setSelectedBody (selectedBodyNumber);
		GameConstants.setSelectedGloves (selectedGlovesNumber);
		
		
		Instantiate (Resources.Load ("Menus/TeamSelectMenu"));
		Destroy (transform.root.gameObject);
	}

	//when customize button is clicked
	public void customizePlayerButtonClicked(){	
		Instantiate (Resources.Load ("Menus/MainMenu"));
		Destroy (transform.root.gameObject);
	}
	
	//when next button is clicked
	public void nextButtonClicked(){
		GameConstants.setSelectedBody (selectedBodyNumber);
		GameConstants.setSelectedGloves (selectedGlovesNumber);

		//chekcing what mode is selected
		if(GameConstants.mode==GameConstants.GameMode.CLASSIC)
		{
			//go to vs menu
			Instantiate (Resources.Load ("Menus/VersusMenu"));	
		}
		else if(GameConstants.mode==GameConstants.GameMode.SUDDEN_DEATH){
			
			//load tournament
			Instantiate (Resources.Load ("Menus/SuddenDeathTournament"));
		}
		
		// Modes other than classic and knockout open no new menu, yet this menu is still
		// destroyed.
		Destroy (transform.root.gameObject);
	}
}
