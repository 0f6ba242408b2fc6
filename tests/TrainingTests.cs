// J7: training in Training_Match as MatchScenes builds it: PlayerTrainingManager's steps pass, sprint
// and camera, reported through the HUD, then back to the main menu.
using UnityEngine;
using Xunit;

public class TrainingTests : GameTest
{
	static void Pass(HudButtonListener hud)
	{
		hud.passButtonPressed();
		Run(0.02f);
		hud.passButtonReleased();
	}

	// J7
	[Fact]
	public void TrainingStepsPassSprintAndCameraThenCloseToTheMainMenu()
	{
		Load("Training_Match");
		Assert.Equal(GameModeManager.GameMode.TRAINING, GameModeManager.mode);
		PlayerTrainingManager steps = PlayerTrainingManager.instance;
		HudButtonListener hud = Find<HudButtonListener>();
		Ball ball = Find<Ball>();
		Assert.Equal("Tap Pass, To Pass The Ball!", steps.instructionLabel.text);
		Assert.False(steps.closeButton.activeSelf);
		Assert.Equal("Player1", ball.inputPlayer.name);

		// Pass: judged 2 s later; a mate has the ball, so the step is done and the next shows 2 s on.
		Pass(hud);
		Run(1.9f);
		Assert.Equal(PlayerTrainingManager.TutorialState.PASS, PlayerTrainingManager.state);
		Assert.NotNull(ball.owner);
		Assert.NotEqual("Player1", ball.owner.name);
		Run(0.2f);
		Assert.Equal(PlayerTrainingManager.TutorialState.SPRINT, PlayerTrainingManager.state);
		Assert.Equal("Great!!!", steps.instructionLabel.text);
		Run(2f);
		Assert.Equal("Run And Hold Sprint!", steps.instructionLabel.text);

		// Sprint: the controlled player runs, holds sprint a while and lets go.
		EngineHost.PressKey(KeyCode.UpArrow);
		Run(1f);
		Assert.True(ball.controlPlayer.GetComponent<Animation>().IsPlaying("running"));
		hud.sprintButtonPressed();
		Run(0.5f);
		Assert.True(ControllerScript.sprintEnabled);
		hud.sprintButtonReleased();
		EngineHost.ReleaseKey(KeyCode.UpArrow);
		Assert.Equal(PlayerTrainingManager.TutorialState.CAMERA, PlayerTrainingManager.state);
		Run(2.1f);
		Assert.Equal("Tap Camera, Until Camera 3!", steps.instructionLabel.text);

		// Camera: the step ends on reaching camera 3.
		hud.cameraButtonClicked();
		Assert.Equal(PlayerTrainingManager.TutorialState.CAMERA, PlayerTrainingManager.state);
		hud.cameraButtonClicked();
		Assert.Equal("3", hud.cameraStateLabel.text);
		Assert.Equal(PlayerTrainingManager.TutorialState.FINISHED, PlayerTrainingManager.state);
		Run(2.1f);
		Assert.Equal("Training Complete!", steps.instructionLabel.text);
		Assert.True(steps.closeButton.activeSelf);

		steps.closeButtonClicked();
		Run(0.5f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.NotNull(Find<MainMenuListener>());
	}

	// J7: a step is done only by its own action: sprint and camera do nothing in the pass step, and a
	// pass nobody has after 2 s does not count.
	[Fact]
	public void StepsMoveOnOnlyOnTheirOwnAction()
	{
		Load("Training_Match");
		HudButtonListener hud = Find<HudButtonListener>();
		Ball ball = Find<Ball>();
		hud.cameraButtonClicked();
		hud.cameraButtonClicked();
		hud.sprintButtonReleased();
		Assert.Equal(PlayerTrainingManager.TutorialState.PASS, PlayerTrainingManager.state);

		// A pass with no mate in front goes straight ahead: the ball is loose when it is judged.
		ball.inputPlayer.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Pass(hud);
		Run(2.1f);
		Assert.Null(ball.owner);
		Assert.Equal(PlayerTrainingManager.TutorialState.PASS, PlayerTrainingManager.state);
	}
}
