/*
 * Turns HUD button presses into the ball's input flags and runs the sprint and power meters each
 * frame. Handlers set flags that Update reads, and both meters drive ControllerScript's static
 * enable flags and the HUD bar and slider. In training mode the handlers report tutorial steps and
 * the power logic is skipped.
 */
using UnityEngine;

public class HudButtonListener : MonoBehaviour {
public Ball sphere;
public UISprite team1flag;
public UISprite team2flag;
public UILabel cameraStateLabel;

CoreGame coreGame;

bool isSprintButtonPressed = false;
public bool isPowerButtonPressed = false;
public float sprintDuration = 100.0f;
public float powerDuration = 100.0f;
/// <summary>
/// Starts at 100, so the sprint bar is empty and must drain to zero before sprint can be pressed.
/// </summary>
float sprintCounter = 100.0f;
/// <summary>
/// Power drains from 60 at 2.5 per second, so the power button can first appear after about 24
/// seconds.
/// </summary>
float powerCounter = 60.0f;

public UILabel perfectSnatchCounterLabel;
public UISlider powerSlider;
public UISprite sprintBar;
public UISprite sprintButton;
public UISprite goldenShoeButton;
public UISprite everyplayReplayButton;
public UILabel notificationLabel;

public GameObject joystickDummyButton;
public GameObject powerButton;

private Camera_Script cameraScript;

void Awake (){
	cameraScript = Camera.main.GetComponent<Camera_Script> ();
}

public void skipCelebrationState(){
	coreGame.SetKickOffPositions();
	coreGame.SetState(CoreGame.InGameState.PREPARE_TO_KICK_OFF);
}

public void pauseButtonClicked()
{

	// A zero time scale means the game is already paused, so repeated taps do nothing.
	if (Time.timeScale > 0)
	{
		// In the match scene the pause menu is spawned over the game; elsewhere the menu scene is
		// loaded.
		if (Application.loadedLevelName.Equals("Football_Match")){
				Instantiate (Resources.Load ("SubMenus/PauseMenu"));
		}else{
			MenuManager.state = MenuManager.MenuState.MAP_MENU;
			ControllerScript.LoadLevelMenuScene();
		}
		
		
		GameObject UI = GameObject.FindGameObjectWithTag ("UI");
		if(UI != null)
		{
			AdConstants.currentState = AdConstants.States.OnPause;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		
	}
}

public void passButtonPressed()
{
	sphere.GetComponent<Ball> ().pressiPhonePassButton = true;
}

public void passButtonReleased()
{
	sphere.GetComponent<Ball> ().pressiPhonePassButton = false;
	if(GameModeManager.mode == GameModeManager.GameMode.TRAINING ){
			// Two seconds later checkForSuccessfulPass counts the pass if someone owns the ball.
			Invoke("checkForSuccessfulPass", 2.0f);
	}
}

public void kickButtonPressed()
{
	sphere.GetComponent<Ball> ().pressiPhoneShootButton = true;
}
public void kickButtonReleased()
{
	sphere.GetComponent<Ball> ().pressiPhoneShootButton = false;
	sphere.GetComponent<Ball> ().pressiPhoneShootButtonEnded = true;
}

public void showNotificationLabelForText(string text, float animationDuration)
{
	this.notificationLabel.gameObject.SetActive (true);
	this.notificationLabel.text = text;
	iTween.ScaleTo(notificationLabel.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", animationDuration, "oncomplete", "hideNotificationLabel", "oncompletetarget", this.gameObject, "ignoretimescale", true));
}

public void hideNotificationLabel()
{
	iTween.ScaleTo(notificationLabel.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.2f, "ignoretimescale", true, "delay", 1.0f));
	this.notificationLabel.gameObject.SetActive (false);
}

public void sprintButtonPressed()
{
	// Sprint starts only while the controlled player runs and the counter has fully drained.
	if(this.sphere.controlPlayer != null && this.sphere.controlPlayer.GetComponent<Animation>().IsPlaying("running") && sprintCounter <= 0){
		isSprintButtonPressed = true;
	}

}

public void sprintButtonReleased()
{
	// The training sprint step counts as done when the button is released before the bar is full.
	if(GameModeManager.mode == GameModeManager.GameMode.TRAINING && PlayerTrainingManager.instance != null  && PlayerTrainingManager.state == PlayerTrainingManager.TutorialState.SPRINT && sprintBar.fillAmount != 1.0f){		
		PlayerTrainingManager.instance.SprintCompleted();
	}
	isSprintButtonPressed = false;
}

public void powerButtonPressed()
{
	if(powerCounter <= 0){
		isPowerButtonPressed = true;
	}

}

public void powerButtonReleased()
{
}

void Start ()
{
	if(GameModeManager.mode != GameModeManager.GameMode.TRAINING){
		this.team2flag.spriteName  = ControllerScript.getTeamNameInt(ControllerScript.team2);
		this.team1flag.spriteName  = ControllerScript.team1Name;
		// coreGame stays null in training, where Update skips the power block that uses it.
		coreGame = Camera.main.GetComponent<CoreGame>();
	}
}

private void checkForSuccessfulPass(){
	if(GameModeManager.mode == GameModeManager.GameMode.TRAINING && PlayerTrainingManager.instance != null  && PlayerTrainingManager.state == PlayerTrainingManager.TutorialState.PASS && sphere.owner != null){
			PlayerTrainingManager.instance.PassCompleted();
	}
}

void Update ()
{
	// Sprinting adds 30 per second, so going from 0 to a sprintDuration of 100 takes about 3.3
	// seconds.
	if(sprintCounter <= sprintDuration && isSprintButtonPressed){
		sprintCounter +=30*Time.deltaTime;
		ControllerScript.sprintEnabled = true;
	}


	if(sprintCounter >= sprintDuration){
		isSprintButtonPressed = false;
	}


	// Resting drains 20 per second, so 100 back to 0 takes 5 seconds; the counter may end slightly
	// below zero.
	if(sprintCounter > 0.0f && !isSprintButtonPressed){
		sprintCounter -=20*Time.deltaTime;
		ControllerScript.sprintEnabled = false;
	}

	// Fill is the inverse of the counter: a counter of 25 gives 0.75.
	this.sprintBar.fillAmount = 1.0f - (sprintCounter/100.0f);

	// Above 70 is red, above 40 yellow, 0 to 40 green; a counter just under zero keeps its last
	// colour.
	if(sprintCounter > 70.0f){
		sprintBar.color = Color.red;
	}else if(sprintCounter > 40.0f && sprintCounter <= 70.0f){
		sprintBar.color = Color.yellow;
	}else if(sprintCounter >= 0 && sprintCounter <= 40.0f){
		sprintBar.color = Color.green;
	}

	if (powerCounter >= powerDuration) {}
	if(GameModeManager.mode != GameModeManager.GameMode.TRAINING){
		if(powerCounter > 0.0f && !isPowerButtonPressed){
			powerCounter -= 2.5f*Time.deltaTime;
			ControllerScript.powerEnabled = false;
		}
	
		this.powerSlider.value = 1.0f - (powerCounter)/100.0f;

		// Shown only with a full slider and the player team holding the ball over 11.5 units from
		// its goalPosition during PLAYING.
		if(powerSlider.value == 1.0f && (sphere.owner != null) && (sphere.owner.tag == "PlayerTeam1") && Vector3.Distance(sphere.owner.transform.position, sphere.owner.GetComponent<Player>().goalPosition.position) > 11.5f && coreGame.GetState() == CoreGame.InGameState.PLAYING){
					powerButton.SetActive(true);
		}else if(sphere.owner == null || sphere.owner.tag == "OponentTeam"){
			//fix for power button pressed after oponent grabs the ball
			isPowerButtonPressed = false;
			sphere.GetComponent<Collider>().enabled = true;
			powerButton.SetActive(false);
			ControllerScript.powerEnabled = false;

		}else{
			powerButton.SetActive(false);
		}

		// A press refills the counter to 100 and enables power; draining stays stopped until the
		// flag is cleared when the ball is loose or taken.
		if(powerCounter <= powerDuration && isPowerButtonPressed == true)
		{
			powerCounter = 100.0f;
			ControllerScript.powerEnabled = true;
		}
	}
}

public void showEveryplayReplay(){
	ReplayManager.show ();
}

public void showReplayButton(){
	everyplayReplayButton.gameObject.SetActive (true);
	// The replay button hides itself after seven seconds.
	Invoke ("hideReplayButton", 7);
}
public void hideReplayButton(){
	everyplayReplayButton.gameObject.SetActive (false);
}

public void joystickDummyButtonClicked(){
	joystickDummyButton.SetActive (false);
}

public void cameraButtonClicked(){
	cameraScript.changeCamera ();
	// Labels the state changeCamera left as 1, 2 or 3; reaching NEAR also completes the training
	// camera step.
	if(Camera_Script.state == Camera_Script.Camera_State.FIRST){
		cameraStateLabel.text = 1+"";
	}
	else if(Camera_Script.state == Camera_Script.Camera_State.FAR)
	{
		cameraStateLabel.text = 2+"";
	}
	else if(Camera_Script.state == Camera_Script.Camera_State.NEAR)
	{
		cameraStateLabel.text = 3+"";

		if(GameModeManager.mode == GameModeManager.GameMode.TRAINING && PlayerTrainingManager.instance != null  && PlayerTrainingManager.state == PlayerTrainingManager.TutorialState.CAMERA){
			PlayerTrainingManager.instance.cameraChanged();
		}
	}
}
}
