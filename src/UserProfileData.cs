/*
 * Profile screen where the player cycles through club teams with arrows, enters name and age,
 * picks a country, and saves. The team lives in the ControllerScript.team1 and team1Name statics
 * and is saved on every arrow press. Name, age and country go to PlayerPrefs only in okBtnClicked.
 * okBtnClicked then refreshes the header through HeaderMenuListener.updateCoins and chooses the
 * next menu from MenuManager.state and the "Tutorial" unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserProfileData : MonoBehaviour {
	public GameObject closeBtn;
	public UILabel nameLabel;
	public UILabel ageLabel;
	public UILabel countryLabel;
	public UILabel status;
	private string playerName;
	private string age;
	private string country;
	public UISprite team1Logo;
	/// <summary>
	/// The arrows keep this index between 1 and Length-1, so slot 0 of the logo array is never
	/// chosen.
	/// </summary>
	private int indexOfTeam1=1;
	private string[] arrayOfTeamLogo;

	// Use this for initialization
	void Start () {
		GameConstants.loadMySelectedTeam ();
		arrayOfTeamLogo = ControllerScript.getArrayOfClubTeams ();
		// okBtnClicked later compares this copy with ControllerScript.team1 to detect a team
		// change.
		indexOfTeam1 = ControllerScript.team1;
		if (ControllerScript.team1 == 1) {
			ControllerScript.team1 = 1;
		}
		team1Logo.spriteName = ControllerScript.team1Name;
		// When no name is saved the close button is removed, so the player has to leave through
		// ok.
		if (GameConstants.getPlayerName () == string.Empty) {
			Destroy(closeBtn);
		} else {
			nameLabel.text = GameConstants.getPlayerName ();
			ageLabel.text = GameConstants.getPlayerAge ();
		}

		// An empty team falls back to "USA", which is saved at once.
		if (ControllerScript.team1Name == string.Empty) {
			ControllerScript.team1Name = "USA";
			team1Logo.spriteName = "USA";
			GameConstants.saveMySelectedTeam ();
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void downArrowClicked(){
		// Wraps forward; with Length 5, index 4 becomes 5, which is >= 5, so it goes to 1.
		if((++indexOfTeam1)>=arrayOfTeamLogo.Length){
			indexOfTeam1=1;
		}
		team1Logo.spriteName = ControllerScript.getTeamNameInt (indexOfTeam1);
		// The logo is zeroed and then tweened back to full size over 0.05s so each change pops.
		team1Logo.gameObject.transform.localScale=new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x",1, "y", 1, "z", 1,"Time", 0.05f));
	
		// The team is saved on every arrow press, so backing out keeps the new choice.
		ControllerScript.team1Name = ControllerScript.getTeamNameInt (indexOfTeam1);
		GameConstants.saveMySelectedTeam ();
	}

	public void upArrowClicked(){
		// Wraps backward; with Length 5, index 1 becomes 0, which is < 1, so it goes to 4.
		if((--indexOfTeam1)<1){
			indexOfTeam1=(arrayOfTeamLogo.Length-1);
		}
		team1Logo.spriteName = ControllerScript.getTeamNameInt (indexOfTeam1);
		team1Logo.gameObject.transform.localScale=new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x",1, "y", 1, "z", 1,"Time", 0.05f,"EaseType","easeOutBounce"));
		Debug.Log ("///////// index of team is . "+team1Logo.spriteName+" "+indexOfTeam1);
		ControllerScript.team1Name = ControllerScript.getTeamNameInt (indexOfTeam1);
		GameConstants.saveMySelectedTeam ();
	}

	public void backButtonClicked(){
		GameConstants.loadMySelectedTeam ();
		if (ControllerScript.team1Name == string.Empty) {

			status.text = "select country";
			// Giving UILocalize the English text as its key and reloading the language shows the
			// translated prompt.
			status.GetComponent<UILocalize> ().key = "select country";
			Localization.LoadAndSelect (Localization.language);
			

		} else {
			Instantiate (Resources.Load ("Menus/PlayerCustomizationMenu"));
			Destroy (transform.root.gameObject);
		}
	}

	public void countryClicked(){
		
		Instantiate (Resources.Load ("Menus/TeamSelectMenu"));
		Destroy (transform.root.gameObject);
	}

	public void infoUpdateClicked(){
		Debug.Log ("Your Info Updated :)");
	}

	public void okBtnClicked(){
		GameConstants.loadMySelectedTeam ();
		Debug.Log ("////////// "+indexOfTeam1+": "+ControllerScript.team1Name);
		if (ControllerScript.team1Name != string.Empty)
		{
			playerName=nameLabel.text;
			age=ageLabel.text;
			// ControllerScript.team1 is assigned from indexOfTeam1 only after this check. A
			// changed team or name therefore calls all three QuitAndResetStaticVariables routines.
			if ((indexOfTeam1!=ControllerScript.team1)||(playerName!=GameConstants.getPlayerName()))
			{
				GameConstants.wcQuitAndResetStaticVariables();
				GameConstants.SuddenDeathQuitAndResetStaticVariables();
				GameConstants.leaguaeQuitAndResetStaticVariables();
			}
			PlayerPrefs.SetString ("playerName", playerName);
			PlayerPrefs.SetString ("playerAge", age);
			PlayerPrefs.SetString ("playerCountry", country);
			PlayerPrefs.Save ();
			ControllerScript.team1 = indexOfTeam1;
			ControllerScript.team1Name = team1Logo.spriteName;
			// The first matching team is overwritten with the array's last entry. For example,
			// [A,B,C,D] with B chosen becomes [A,D,C,D].
			for(int i=0;i<ControllerScript.getArrayOfTopInternationalTeams.Length;i++){
				if(ControllerScript.team1Name==ControllerScript.getArrayOfTopInternationalTeams[i]){
					ControllerScript.getArrayOfTopInternationalTeams[i]=ControllerScript.getArrayOfTopInternationalTeams[ControllerScript.getArrayOfTopInternationalTeams.Length-1];
					break;
				}
			}
			GameConstants.saveMySelectedTeam ();
			status.text = "updated";
			// This needs an object tagged "Header" that has a HeaderMenuListener.
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
			if(GameConstants.isItemUnlocked("Tutorial")){
				if(MenuManager.state==MenuManager.MenuState.MAIN_MENU){
					Instantiate (Resources.Load ("Menus/MainMenu"));
					Destroy (transform.root.gameObject);
				}else if(MenuManager.state==MenuManager.MenuState.PLAYER_CUSTOM_MENU){
					Instantiate (Resources.Load ("Menus/PlayerCustomizationMenu"));
					Destroy (transform.root.gameObject);
				}else{
					// In any other state, back runs after 2 seconds, which leaves "updated" on
					// screen meanwhile.
					this.Invoke("backButtonClicked", 2f);
				}
			}else{
				backButtonClicked();
			}
		} else {
			status.text = "select country ";
		}
		// Both status texts become localization keys. Note that "select country " here keeps its
		// trailing space.
		status.GetComponent<UILocalize> ().key = status.text;
		Localization.LoadAndSelect (Localization.language);
	}

	public void CountrySelect()
	{
		// This is the only place country is set; okBtnClicked saves whatever it holds.
		country=countryLabel.text;
	}
	
}
