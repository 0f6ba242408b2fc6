using UnityEngine;

/// <summary>
/// The training steps in Training_Match: pass to a mate, sprint, then switch the camera to NEAR.
/// HudButtonListener reports each action; a finished step shows "Great!!!" and the next one
/// follows after a short delay. After the last one the close button returns to the main menu.
/// </summary>
public class PlayerTrainingManager : MonoBehaviour {

	public enum TutorialState {
		PASS,
		SPRINT,
		CAMERA,
		FINISHED
	}

	public static PlayerTrainingManager instance;
	public static TutorialState state;

	public UILabel instructionLabel;
	public GameObject closeButton;

	int delayBetweenSteps = 2;
	string[] instructions = { "Tap Pass, To Pass The Ball!", "Run And Hold Sprint!", "Tap Camera, Until Camera 3!", "Training Complete!" };

	void Awake () {
		instance = this;
	}

	void Start () {
		closeButton.SetActive (false);
		state = TutorialState.PASS;
		showInstruction ();
	}

	public void PassCompleted () {
		nextStep (TutorialState.PASS);
	}

	public void SprintCompleted () {
		nextStep (TutorialState.SPRINT);
	}

	public void cameraChanged () {
		nextStep (TutorialState.CAMERA);
	}

	/// <summary>
	/// Moves on at once, so a repeated report of the same action is ignored; the new instruction
	/// shows after the delay.
	/// </summary>
	void nextStep (TutorialState done) {
		if (state != done) {
			return;
		}
		state = done + 1;
		instructionLabel.text = "Great!!!";
		Invoke ("showInstruction", delayBetweenSteps);
	}

	void showInstruction () {
		instructionLabel.text = instructions [(int)state];
		if (state == TutorialState.FINISHED) {
			closeButton.SetActive (true);
		}
	}

	public void closeButtonClicked () {
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene ();
	}
}
