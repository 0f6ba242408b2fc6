/*
 * Runs a timed tutorial that teaches four moves in a fixed order: jab, cross, left upper cut, then
 * right upper cut. Awake hides all widgets and schedules startForJab after 6 seconds. Each
 * startFor method sets state and shows that move's buttons and instruction; each Performed method
 * hides them, shows praise and uses Invoke to schedule the next step after delayBetweenNextAction
 * seconds. After the last move it shows two closing messages, enables the close button and later
 * hides the instruction panel. Every instruction change sets the UILocalize key from the label
 * text and reloads the current language.
 */
using UnityEngine;

public class TutorialMenuManager : MonoBehaviour {

	public GameObject crossButton;
	public GameObject leftJabButton;
	public GameObject upperCutRightWidget;
	public GameObject upperCutLeftWidget;
	public GameObject closeButton;
	public GameObject leftActionButton;
	public GameObject rightActionButton;
	public UILabel instructionLabel;

	/// <summary>
	/// Steps in teaching order; FINISHED is set only after the right upper cut.
	/// </summary>
	enum TutorialState{
		JAB,
		CROSS,
		UPPER_CUT_RIGHT,
		UPPER_CUT_LEFT,
		FINISHED
	};

	// game state variable for tutorial
	TutorialState state ;
	// delay between tutorial actions
	int delayBetweenNextAction = 3;

	// Use this for initialization
	void Awake () {
		// disable everysingle game object
		crossButton.SetActive (false);
		leftJabButton.SetActive (false);
		upperCutRightWidget.SetActive (false);
		upperCutLeftWidget.SetActive (false);
		closeButton.SetActive (false);
		leftActionButton.SetActive (false);
		rightActionButton.SetActive (false);
		// Invoke calls methods by name, so renaming startForJab or any other step method silently
		// breaks the chain.
		Invoke ("startForJab", 6);

		// Uses whatever text the label starts with as its localization key.
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
	}

	void startForJab(){
		state = TutorialState.JAB;
		leftActionButton.SetActive (true);
		leftJabButton.SetActive (true);
		instructionLabel.text = "Tap, To Perform Jab!";		
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		// Restarts the typewriter so the new text types out from the beginning.
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	/// <summary>
	/// Until startForJab runs, state holds its default, JAB. The guard ignores only FINISHED and
	/// UPPER_CUT_LEFT, so a call in any other state hides the jab widgets and schedules
	/// startForCross.
	/// </summary>
	void jabPerformed(){
		if (state== TutorialState.FINISHED || state == TutorialState.UPPER_CUT_LEFT) {
			return;
		}
		leftJabButton.SetActive (false);
		leftActionButton.SetActive(false);
		instructionLabel.text = "Great!!!";
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		animateLabel ();
		Invoke ("startForCross", delayBetweenNextAction);
	}
	void startForCross(){
		state = TutorialState.CROSS;
		rightActionButton.SetActive (true);
		crossButton.SetActive (true);
		instructionLabel.text = "Tap, To Perform Cross!";		
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	void crossPerformed(){
		// Ignored in FINISHED and UPPER_CUT_RIGHT; in any other state it schedules
		// startForUpperCutLeft.
		if (state== TutorialState.FINISHED || state == TutorialState.UPPER_CUT_RIGHT) {
			return;
		}
		rightActionButton.SetActive (false);
		crossButton.SetActive(false);
		instructionLabel.text = "Great!!!";		

		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		animateLabel ();
		Invoke ("startForUpperCutLeft", delayBetweenNextAction);
	}

	void startForUpperCutLeft(){
		state = TutorialState.UPPER_CUT_LEFT;
		leftActionButton.SetActive (true);
		upperCutLeftWidget.SetActive (true);
		instructionLabel.text = "Swipe, To Perform Upper Cut Left!";			
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	void upperCutLeftPerformed(){
		// Ignored in FINISHED and JAB, which includes the default state before the first step.
		if (state== TutorialState.FINISHED || state == TutorialState.JAB) {
			return;
		}
		leftActionButton.SetActive (false);
		upperCutLeftWidget.SetActive (false);
		instructionLabel.text = "Great!!!";		

		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		animateLabel ();
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		Invoke ("startForUpperCutRight", delayBetweenNextAction);
	}

	void startForUpperCutRight(){
		state = TutorialState.UPPER_CUT_RIGHT;
		rightActionButton.SetActive (true);
		upperCutRightWidget.SetActive(true);
		instructionLabel.text = "Swipe, To Perform Upper Cut Right!";			
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
	void upperCutRightPerformed(){
		if (state== TutorialState.FINISHED || state == TutorialState.CROSS ) {
			
			return;
		}
		
		rightActionButton.SetActive(false);
		upperCutRightWidget.SetActive(false);
		instructionLabel.text = "Great!!!";		
		
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		animateLabel ();
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		// From here on, FINISHED makes every Performed handler return early.
		state = TutorialState.FINISHED;
		Invoke("endOfTutorialMessage",delayBetweenNextAction);
	}

	void endOfTutorialMessage(){
	

		instructionLabel.text = "Thats it for NOW !!!";		
		
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();

		// Both action buttons are shown again so the player can practise freely.
		leftActionButton.SetActive(true);		
		rightActionButton.SetActive(true);	
		Invoke ("displayPracticeMessage",delayBetweenNextAction);	

	}
	void displayPracticeMessage(){
		instructionLabel.text = "Do some practice and get your hands on";		
		
		instructionLabel.GetComponent<UILocalize>().key = instructionLabel.text;
		Localization.LoadAndSelect( Localization.language);
		instructionLabel.GetComponent<TypewriterEffect>().ResetToBeginning();
		
		closeButton.SetActive (true);		
		// The panel hides after twice the step delay, 6 seconds with the default 3.
		Invoke ("distroyInstructionPanel",delayBetweenNextAction * 2);	
	}
	void distroyInstructionPanel(){	
		// Deactivates the label's parent rather than the label, taking the whole panel out of
		// view.
		instructionLabel.gameObject.transform.parent.gameObject.SetActive (false);
	}
	private void animateLabel(){

	}

	// function when close button clicked
	public void closeButtonCliced(){
		// Destroy is deferred to the end of the frame, so the unlock and scene load below still
		// run.
		Object.Destroy (transform.root.gameObject);

		// Records the tutorial as done in the same unlock store used for items.
		GameConstants.unlockItem("Tutorial");
		ControllerScript.LoadMainMenuScene ();
	}
	public void settingButtonCliced(){
		// make instance of setting menu
		Object.Instantiate (Resources.Load("SubMenus/SettingsMenu") );
	}

}
