// J6a-J6d: the match in Football_Match as MatchScenes builds it: clock, half time and full time, goals
// and kick-offs, play and set pieces, the HUD.
using System;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	// A quick match against team 3 at the shortest length (a half lasts a real minute).
	static CoreGame StartMatch()
	{
		ControllerScript.setGamePlayTimeFactor(1);
		GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
		GameConstants.mode = GameConstants.GameMode.QUICK_MATCH;
		ControllerScript.team2 = 3;
		PlayerPrefs.SetString("clubName", "ACME FC");
		Application.LoadLevel("Football_Match");
		Run(0.1f);
		return Find<CoreGame>();
	}

	// Frames with the user playing the local side (MatchScenes.User), as the host runs them.
	static void Play(float seconds)
	{
		for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
		{
			MatchScenes.User(0.02f);
			EngineHost.Frame(0.02f);
		}
	}

	// Plays until done() holds, at most the given seconds; true if it did.
	static bool PlayUntil(Func<bool> done, float seconds)
	{
		for (int i = (int)(seconds / 0.02f); i > 0 && !done(); i--) Play(0.02f);
		return done();
	}

	// Plays the kick-off into open play, past the first second in which nobody may be picked as a taker.
	static CoreGame StartPlaying()
	{
		CoreGame game = StartMatch();
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 1f));
		Run(1f);
		return game;
	}

	// A loose ball just past the keeper, rolling into the goal at the given end (z 50 or -50).
	static void Shoot(CoreGame game, float goalLine, GameObject lastOwner)
	{
		Ball ball = game.sphere;
		ball.owner = null;
		ball.lastBallOwner = lastOwner;
		ball.transform.position = new Vector3(3f, 1f, goalLine * 0.996f);
		ball.BallRigidbody.velocity = new Vector3(0f, 0f, Math.Sign(goalLine) * 10f);
	}

	// Testing's D key puts the clock at 45:00; the round-up's Continue starts the second half.
	static void SecondHalf(CoreGame game)
	{
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 5f));
		EngineHost.PressKey(KeyCode.D);
		Play(0.02f);
		EngineHost.ReleaseKey(KeyCode.D);
		Assert.True(PlayUntil(() => Find<RoundUpMenuListener>() != null, 3f));
		Play(0.02f);
		Find<RoundUpMenuListener>().continueButtonClicked();
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 5f));
	}

	// J6a
	[Fact]
	public void MatchRunsFromKickOffThroughHalfTimeToFullTimeAndTheEndMenu()
	{
		PlayerPrefs.SetInt("achievementsUnlocked", 10);
		PlayerPrefs.SetInt("MatchedPlayed", 1);
		GameConstants.matchesNeedToUpgradeLevel = 1;
		CoreGame game = StartMatch();
		HudButtonListener hud = Find<HudButtonListener>();
		Assert.Equal(2, ControllerScript.totalNumberOfMatchesPlayed());
		// The local side kicks off first; the clock stands until the user's pass starts play.
		Assert.Equal(Player.Player_State.KICK_OFFER, game.passer.GetState());
		Run(1f);
		Assert.Equal(0f, game.scorerTime.timeMatch);
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 1f));
		Assert.Equal(1, GameStatsScript.ownTeamPasses);
		Play(1f);
		Assert.InRange(game.scorerTime.timeMatch, 40f, 46f);
		Assert.Equal("00:" + ((int)game.scorerTime.timeMatch % 60).ToString("00"), game.scorerTime.GetComponent<UILabel>().text);

		// Half time at 45: whistle, BREAK_TIME, "Half Time", players walk off, the round-up 2 s later.
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.BREAK_TIME, 70f));
		Assert.Equal(45, CoreGame.gameTime);
		Assert.Equal("Half Time", hud.notificationLabel.text);
		Play(0.1f);
		Assert.Equal(Player.Player_State.WALK_OUT_GROUND, game.players[0].GetComponent<Player>().GetState());
		Assert.True(PlayUntil(() => Find<RoundUpMenuListener>() != null, 3f));
		Play(0.1f);
		RoundUpMenuListener roundUp = Find<RoundUpMenuListener>();
		Assert.Equal("half time", roundUp.currentRoundLabel.text);
		Assert.Equal(AdConstants.States.OnHalfSummaryMenu, AdConstants.currentState);
		Assert.True(GameObject.FindGameObjectWithTag("HUD") == null);
		Assert.False(game.goalKeeperOwn.activeSelf);
		Play(1f);
		Assert.Equal(45, CoreGame.gameTime);

		// Continue: the second half with ends swapped, the visitors kicking off.
		roundUp.continueButtonClicked();
		Play(0.02f);
		Assert.Same(game.passer_opponent.gameObject, game.sphere.owner);
		Assert.Equal(Player.Player_State.KICK_OFFER, game.passer_opponent.GetState());
		Play(0.1f);
		Assert.True(Find<RoundUpMenuListener>() == null);
		Assert.True(game.isHalfTime);
		Assert.True(GameObject.FindGameObjectWithTag("HUD").activeSelf);
		Assert.True(game.goalKeeperOwn.activeSelf);
		Assert.Equal(48.5f, game.goalKeeperOwn.transform.position.z, 2);
		Assert.Equal(-50f, game.goalPosition1.transform.position.z, 2);
		Assert.Equal("Corner_opponent", game.cornerTrigger1.tag);
		Assert.Same(game.goalKeeperOpponent, game.goalTrigger1.GetComponent<Goal>().goalKeeper);
		Assert.True(game.players[0].GetComponent<Player>().initialPosition.z > 0f);
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 4f));
		Assert.Equal(Player.Player_State.PASSING, game.passer_opponent.GetState());

		// Full time at 90: a local lead wins; the win is recorded and, with 10 achievements and the
		// last match needed, the level goes up; "Time End", then the HUD goes and the summary shows.
		Assert.True(PlayUntil(() => CoreGame.gameTime >= 88, 70f));
		game.score_local = game.score_visiting + 1;
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.BREAK_TIME, 10f));
		Assert.Equal("Time End", hud.notificationLabel.text);
		Assert.Equal(GameConstants.Winner.PLAYER, GameConstants.winner);
		Assert.Equal(1, ControllerScript.totalNumberOfMatchesWon());
		Assert.Equal(2, AchievementManager.getPlayerLevel());
		Assert.Equal(5, GameConstants.matchesNeedToUpgradeLevel);
		Assert.Equal(game.score_local, GameStatsScript.ownTeamGoals);
		Assert.True(PlayUntil(() => Find<RoundUpMenuListener>() != null, 3f));
		Play(0.1f);
		Assert.True(GameObject.FindGameObjectWithTag("HUD") == null);
		roundUp = Find<RoundUpMenuListener>();
		Assert.Equal("summary", roundUp.currentRoundLabel.text);
		Assert.Equal(AdConstants.States.OnGameOver, AdConstants.currentState);
		Assert.Equal("" + game.score_local, roundUp.totalGoals.text);

		// Continue opens the quick match's end menu, the score summary, which asks for a rating on every
		// second match played; its Continue opens the quick end menu.
		roundUp.continueButtonClicked();
		Play(0.1f);
		SummaryMenuManager summary = Find<SummaryMenuManager>();
		Assert.NotNull(summary);
		Assert.Equal("SUMMARY", summary.title.text);
		Assert.Equal(ControllerScript.getTeamNameInt(3), summary.name_team2.text);
		Assert.Equal("" + game.score_local, summary.goals_team1.text);
		Assert.False(summary.content.activeSelf);
		Assert.True(GameObject.Find("RateUsDialog(Clone)") == null);
		Play(2.1f);
		Assert.True(summary.content.activeSelf);
		Assert.NotNull(GameObject.Find("RateUsDialog(Clone)"));
		summary.continueButtonClicked();
		Play(0.1f);
		Assert.True(Find<SummaryMenuManager>() == null);
		Assert.NotNull(GameObject.Find("MatchEndMenu_Quick(Clone)"));
	}

	// J6a: full time by score: a win counts down the wins to the next level only with 10 achievements;
	// a loss ends the winning streak; a draw leaves it.
	[Theory]
	[InlineData(2, 1, 9, GameConstants.Winner.PLAYER, 1, 2, 3)]
	[InlineData(2, 1, 10, GameConstants.Winner.PLAYER, 1, 1, 3)]
	[InlineData(1, 2, 10, GameConstants.Winner.AI, 0, 2, 0)]
	[InlineData(1, 1, 10, GameConstants.Winner.DRAW, 0, 2, 3)]
	public void FullTimeRecordsTheResult(int local, int visiting, int achievements, GameConstants.Winner winner, int wins, int toLevelUp, int streak)
	{
		PlayerPrefs.SetInt("achievementsUnlocked", achievements);
		PlayerPrefs.SetInt("ContinounsMatchedWon", 3);
		GameConstants.matchesNeedToUpgradeLevel = 2;
		CoreGame game = StartPlaying();
		game.bFirstHalf = 2;
		game.scorerTime.timeMatch = 90 * 60;
		game.score_local = local;
		game.score_visiting = visiting;
		Run(0.1f);
		Assert.Equal(CoreGame.InGameState.BREAK_TIME, game.GetState());
		Assert.Equal(winner, GameConstants.winner);
		Assert.Equal(wins, ControllerScript.totalNumberOfMatchesWon());
		Assert.Equal(toLevelUp, GameConstants.matchesNeedToUpgradeLevel);
		Assert.Equal(1, AchievementManager.getPlayerLevel());
		Assert.Equal(streak, PlayerPrefs.GetInt("ContinounsMatchedWon"));
		Assert.Equal(visiting, GameStatsScript.otherTeamGoals);
	}

	// J6b
	[Fact]
	public void GoalsAreCreditedByEndAndHalfShowTheGoalHudAndTheConcedingSideKicksOff()
	{
		CoreGame game = StartPlaying();
		GameObject scorer = game.players[1];
		GameObject keeper = game.goalKeeperOpponent;
		UILabel score = Find<ScoreHUD>().GetComponent<UILabel>();
		Assert.Equal("0 - 0", score.text);
		keeper.transform.position += new Vector3(-6f, 0f, 0f);
		Shoot(game, 50f, scorer);
		Play(0.1f);
		// First half: the local side attacks +z.
		Assert.Equal(1, game.score_local);
		Assert.True(game.isGoalScored);
		GoalHud goalHud = Find<GoalHud>();
		Assert.NotNull(goalHud);
		Assert.Equal("1", goalHud.totalGoalsLabel.text);
		Assert.Equal("ACME FC", goalHud.countryNameLabel.text);
		Assert.False(game.gameplayHud.activeSelf);
		float clock = game.scorerTime.timeMatch;
		Play(0.4f);
		Assert.Equal(CoreGame.InGameState.GOAL, game.GetState());
		Assert.Equal(clock, game.scorerTime.timeMatch);
		Assert.Equal(Player.Player_State.VICTORY_RUN, scorer.GetComponent<Player>().GetState());
		Assert.Equal(Player.Player_State.CELEBRATION_WAITING, game.players[5].GetComponent<Player>().GetState());
		Assert.Equal(Player.Player_State.SAD, game.opponents[0].GetComponent<Player>().GetState());
		// The keepers walk home.
		Play(0.5f);
		Assert.Equal("walk", keeper.GetComponent<GoalKeeper>().currentAnimation);
		Assert.Equal(1f, GameObject.FindGameObjectWithTag("GoalLabel").transform.localScale.x);
		Assert.True(keeper.transform.position.x > -6f);

		// After the celebration the visitors kick off.
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF, 8f));
		Play(0.02f);
		Assert.Same(game.passer_opponent.gameObject, game.sphere.owner);
		Assert.Equal(Player.Player_State.KICK_OFFER, game.passer_opponent.GetState());
		Assert.False(game.isGoalScored);
		Assert.False(goalHud.gameObject.activeSelf);
		Assert.True(game.gameplayHud.activeSelf);
		Assert.Equal("1 - 0", score.text);
		Assert.Equal(keeper.GetComponent<GoalKeeper>().initial_Position, keeper.transform.position);

		// Second half: the same goal is now the local side's own; the visitors score, the locals kick off.
		SecondHalf(game);
		Shoot(game, 50f, game.opponents[2]);
		Play(0.1f);
		Assert.Equal(1, game.score_visiting);
		Assert.Equal(1, game.score_local);
		Assert.Equal(ControllerScript.getTeamNameInt(3), goalHud.countryNameLabel.text);
		Assert.Equal("1", goalHud.totalGoalsLabel.text);
		Play(0.5f);
		Assert.Equal(Player.Player_State.SAD, game.players[1].GetComponent<Player>().GetState());
		Assert.Equal(Player.Player_State.CELEBRATION_WAITING, game.opponents[0].GetComponent<Player>().GetState());
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF, 8f));
		Play(0.02f);
		Assert.Same(game.passer.gameObject, game.sphere.owner);
		Assert.Equal(Player.Player_State.KICK_OFFER, game.passer.GetState());
		Assert.Equal("1 - 1", score.text);
	}

	// Puts a player at a spot facing +z (or -z), to stay there.
	static Player Place(GameObject go, float x, float z, bool facingPlusZ = true)
	{
		go.transform.position = new Vector3(x, 0f, z);
		go.transform.rotation = Quaternion.Euler(0f, facingPlusZ ? 0f : 180f, 0f);
		Player p = go.GetComponent<Player>();
		p.initialPosition = go.transform.position;
		return p;
	}

	// J6c
	[Fact]
	public void ContactGivesTheBallAndPassAndShotReleaseItAndCount()
	{
		CoreGame game = StartPlaying();
		Ball ball = game.sphere;
		HudButtonListener hud = Find<HudButtonListener>();
		Player me = Place(game.players[3], -20f, -20f), mate = Place(game.players[4], -18f, -10f);
		ball.owner = null;
		ball.transform.position = new Vector3(-20f, 0.15f, -18f);
		ball.BallRigidbody.velocity = new Vector3(0f, 0f, -4f);
		Run(0.5f);
		Assert.Same(me.gameObject, ball.owner);
		Assert.Same(me.gameObject, game.lastTouched);
		Assert.Same(me.gameObject, ball.inputPlayer);
		Assert.Equal(Player.Player_State.CONTROLLING, me.GetState());

		// Pass: the mate ahead is picked, waits for the ball and gets it.
		int passes = GameStatsScript.ownTeamPasses, attacks = GameStatsScript.ownTeamAttacks;
		hud.passButtonPressed();
		Run(0.02f);
		hud.passButtonReleased();
		Assert.Equal(Player.Player_State.PASSING, me.GetState());
		Assert.Equal(passes + 1, GameStatsScript.ownTeamPasses);
		Run(0.3f);
		Assert.Null(ball.owner);
		Assert.True(ball.isPassing);
		Assert.Same(mate.transform, ball.passingDest);
		Assert.Same(mate.gameObject, ball.inputPlayer);
		Assert.True(ball.BallRigidbody.velocity.z > 5f);
		Assert.True(PlayUntil(() => ball.owner == mate.gameObject, 2f));

		// Shot: holding and releasing kick shoots from the carrier toward goal.
		Place(mate.gameObject, 0f, 34f);
		Run(0.02f);
		hud.kickButtonPressed();
		Run(0.2f);
		hud.kickButtonReleased();
		Run(0.02f);
		Assert.Equal(Player.Player_State.SHOOTING, mate.GetState());
		Assert.Equal(attacks + 1, GameStatsScript.ownTeamAttacks);
		Run(0.2f);
		Assert.Null(ball.owner);
		Assert.True(ball.BallRigidbody.velocity.z > 10f);
	}

	// J6c: pass without the ball is a tackle; it wins the ball off the carrier in front.
	[Fact]
	public void PassWithoutTheBallTacklesTheCarrier()
	{
		CoreGame game = StartPlaying();
		Ball ball = game.sphere;
		Player carrier = Place(game.opponents[4], 0f, -20f, false), me = Place(game.players[4], 0f, -22.2f);
		ball.owner = carrier.gameObject;
		ball.inputPlayer = me.gameObject;
		Run(0.02f);
		Find<HudButtonListener>().passButtonPressed();
		Run(0.02f);
		Find<HudButtonListener>().passButtonReleased();
		Assert.Equal(Player.Player_State.TACKLE, me.GetState());
		Assert.True(me.GetComponent<Animation>().IsPlaying("tackle"));
		Assert.True(PlayUntil(() => ball.owner == me.gameObject, 0.5f));
	}

	// J6c: a slow ball at the keeper is caught, held and thrown to the nearest mate, who takes it.
	[Fact]
	public void KeeperCatchesHoldsAndThrowsToAMate()
	{
		CoreGame game = StartPlaying();
		Ball ball = game.sphere;
		GoalKeeper keeper = game.goalKeeperOwn.GetComponent<GoalKeeper>();
		Player mate = Place(game.players[8], 0f, -38f);
		ball.owner = null;
		ball.transform.position = new Vector3(1f, 0.15f, -44f);
		ball.BallRigidbody.velocity = new Vector3(0f, 0f, -6f);
		Assert.True(PlayUntil(() => ball.owner == keeper.gameObject, 2f));
		Assert.Equal("catch", keeper.currentAnimation);
		Run(1.4f);
		Assert.Same(keeper.gameObject, ball.owner);
		Assert.True(PlayUntil(() => keeper.currentAnimation == "throw", 0.5f));
		Assert.True(PlayUntil(() => GoalKeeper.keeperThrow, 1f));
		Assert.Null(ball.owner);
		Assert.True(PlayUntil(() => ball.owner == mate.gameObject, 2f));
		Assert.False(GoalKeeper.keeperThrow);
	}

	// J6c: over a goal line, whoever touched last decides: a corner for the other side, or a goal kick
	// by the end's keeper when the attackers put it out; either restart ends back in play.
	[Theory]
	[InlineData(-1, true, "OponentTeam")]
	[InlineData(-1, false, null)]
	[InlineData(1, true, null)]
	[InlineData(1, false, "PlayerTeam1")]
	public void BallOverAGoalLineGivesACornerOrAGoalKickByWhoTouchedLast(int end, bool localTouched, string taker)
	{
		CoreGame game = StartPlaying();
		Ball ball = game.sphere;
		game.lastTouched = localTouched ? game.players[2] : game.opponents[2];
		ball.owner = null;
		ball.transform.position = new Vector3(20f, 0.15f, end * 50.5f);
		ball.BallRigidbody.velocity = new Vector3(0f, 0f, end * 5f);
		GameStatsScript.resetStatsData();
		Assert.True(PlayUntil(() => game.GetState() != CoreGame.InGameState.PLAYING, 0.3f));
		if (taker != null)
		{
			Assert.Equal(CoreGame.InGameState.CORNER_CHASING, game.GetState());
			Assert.Equal(taker, game.candidateToThrowIn.tag);
			Assert.Equal(new Vector3(29.5f, 0.18f, end * 49.5f), ball.transform.position);
			Play(0.5f);
			// Counted once, for the side taking it, however long the taker waits.
			Assert.Equal(taker == "PlayerTeam1" ? new[] { 1, 0 } : new[] { 0, 1 }, new[] { GameStatsScript.ownTeamCorner, GameStatsScript.otherTeamCorner });
		}
		else
		{
			GameObject keeper = end < 0 ? game.goalKeeperOwn : game.goalKeeperOpponent;
			Assert.Equal(CoreGame.InGameState.GOAL_KICK, game.GetState());
			Assert.Same(keeper, game.goalKeeper);
			Play(0.02f);
			Assert.Equal(end * 44.5f, ball.transform.position.z, 2);
			Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.GOAL_KICK_KICKING, 1f));
			// The run-up walks the keeper back a little, whatever the frame rate.
			Assert.True(Vector3.Distance(keeper.transform.position, game.goal_kick.position) < 1f);
			Assert.True(PlayUntil(() => !ball.BallRigidbody.isKinematic, 2f));
			Play(0.1f);
			Assert.True(ball.BallRigidbody.velocity.z * end < -20f);
		}
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 4f));
	}

	// J6c: over a touchline (Ball's "SideTrigger" contact) the other side throws in from there.
	[Theory]
	[InlineData(-1f, true, "OponentTeam")]
	[InlineData(1f, false, "PlayerTeam1")]
	public void BallOverATouchlineIsThrownInByTheOtherSide(float side, bool localTouched, string taker)
	{
		CoreGame game = StartPlaying();
		Ball ball = game.sphere;
		game.lastTouched = localTouched ? game.players[2] : game.opponents[2];
		ball.owner = null;
		ball.transform.position = new Vector3(side * 29.5f, 0.15f, 10f);
		ball.BallRigidbody.velocity = new Vector3(side * 5f, 0f, 0f);
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.THROW_IN_CHASING, 0.3f));
		GameObject thrower = game.candidateToThrowIn;
		Assert.Equal(taker, thrower.tag);
		// Every player shares the clip, and its release event is on it once.
		Assert.Single(thrower.GetComponent<Animation>()["throw"].clip.events);
		Assert.Equal(side * 29.9f, thrower.transform.position.x, 1);
		Assert.True(PlayUntil(() => thrower.GetComponent<Animation>().IsPlaying("throw"), 0.5f));
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.PLAYING, 3f));
		Assert.True(ball.BallRigidbody.velocity.x * side < -5f);
		Assert.Equal(taker == "PlayerTeam1" ? "KICK IN" : "PassButton", game.passButtonHUDLabel.text);
	}

	// J6d
	[Fact]
	public void HudButtonsCameraLabelsSprintPowerPauseAndSkip()
	{
		CoreGame game = StartMatch();
		HudButtonListener hud = Find<HudButtonListener>();
		Ball ball = game.sphere;
		Assert.Equal("ACME FC", GameObject.Find("Team1Name").GetComponent<UILabel>().text);
		Assert.Equal(ControllerScript.getTeamNameInt(3), GameObject.Find("Team2Name").GetComponent<UILabel>().text);

		// Camera: FIRST, FAR, NEAR in turn, labelled 1, 2, 3; the camera moves out to the new offset.
		Camera_Script view = Camera.main.GetComponent<Camera_Script>();
		float near = Vector3.Distance(view.transform.position, ball.transform.position);
		hud.cameraButtonClicked();
		Assert.Equal("2", hud.cameraStateLabel.text);
		Assert.Equal(Camera_Script.Camera_State.FAR, Camera_Script.state);
		Run(2f);
		Assert.True(Vector3.Distance(view.transform.position, ball.transform.position) > near + 5f);
		hud.cameraButtonClicked();
		Assert.Equal("3", hud.cameraStateLabel.text);
		hud.cameraButtonClicked();
		Assert.Equal("1", hud.cameraStateLabel.text);
		Assert.Equal(Camera_Script.Camera_State.FIRST, Camera_Script.state);

		// Sprint and power need their meters full: none at the start.
		hud.sprintButtonPressed();
		hud.powerButtonPressed();
		Run(0.02f);
		Assert.False(ControllerScript.sprintEnabled);
		Assert.False(hud.isPowerButtonPressed);
		Assert.InRange(hud.powerSlider.value, 0.4f, 0.5f);

		// The replay button shows for 7 s; the notification label hides itself, even while paused.
		hud.showReplayButton();
		Assert.True(hud.everyplayReplayButton.gameObject.activeSelf);
		Time.timeScale = 0;
		hud.showNotificationLabelForText("Hello", 1);
		Assert.Equal("Hello", hud.notificationLabel.text);
		Assert.True(hud.notificationLabel.gameObject.activeSelf);
		// Paused: the clock stands and the pause buttons open no second menu.
		float clock = game.scorerTime.timeMatch;
		hud.pauseButtonClicked();
		Run(1.1f);
		Assert.False(hud.notificationLabel.gameObject.activeSelf);
		Assert.Equal(clock, game.scorerTime.timeMatch);
		Assert.True(GameObject.Find("PauseMenu(Clone)") == null);
		Time.timeScale = 1;
		hud.pauseButtonClicked();
		Assert.NotNull(GameObject.Find("PauseMenu(Clone)"));
		Assert.Equal(AdConstants.States.OnPause, AdConstants.currentState);
		GameObject.Find("PauseButton").SendMessage("OnClick");
		UnityEngine.Object.Destroy(GameObject.Find("PauseMenu(Clone)"));
		Run(0.02f);
		Assert.NotNull(GameObject.Find("PauseMenu(Clone)"));

		// Once the sprint meter is full, sprint works while the controlled player runs.
		Play(5f);
		Assert.True(PlayUntil(() => ball.controlPlayer != null && ball.controlPlayer.GetComponent<Animation>().IsPlaying("running"), 3f));
		hud.sprintButtonPressed();
		Play(0.5f);
		Assert.True(ControllerScript.sprintEnabled);
		Assert.InRange(hud.sprintBar.fillAmount, 0.8f, 0.9f);
		hud.sprintButtonReleased();
		Play(0.02f);
		Assert.False(ControllerScript.sprintEnabled);

		// The power meter fills in 40 s from 60; then a local carrier far from goal gets the button.
		Play(17f);
		Assert.False(hud.everyplayReplayButton.gameObject.activeSelf);
		Assert.Equal(1f, hud.powerSlider.value);
		Player carrier = Place(game.players[4], 0f, -10f);
		ball.owner = carrier.gameObject;
		Run(0.02f);
		Assert.True(hud.powerButton.activeSelf);
		hud.powerButtonPressed();
		Run(0.02f);
		Assert.True(ControllerScript.powerEnabled);
		// A loose ball cancels the power shot.
		ball.owner = null;
		Run(0.02f);
		Assert.False(hud.isPowerButtonPressed);
		Assert.False(hud.powerButton.activeSelf);
		Assert.True(ball.GetComponent<Collider>().enabled);

		// Skip celebration: straight from the goal to the kick-off.
		Shoot(game, 50f, game.players[1]);
		Assert.True(PlayUntil(() => game.GetState() == CoreGame.InGameState.GOAL, 1f));
		hud.skipCelebrationState();
		Assert.Equal(CoreGame.InGameState.PREPARE_TO_KICK_OFF, game.GetState());
		Run(0.02f);
		Assert.Same(game.passer_opponent.gameObject, ball.owner);
		Assert.True(game.gameplayHud.activeSelf);
	}

	// J6d: the sliding menu pauses the match and hides the joystick while open; leaving with it open
	// shows the joystick again.
	[Fact]
	public void MoreGamesMenuPausesAndHidesTheJoystickWhileOpen()
	{
		StartMatch();
		GameObject joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
		MoreGamesSlidingMenuManager menu = MenuScenes.Make<MoreGamesSlidingMenuManager>("MoreGamesMenu");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(joystick.activeSelf);
		Assert.False(menu.facebookButton.activeSelf);

		menu.knobArrowButtonClicked();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(joystick.activeSelf);
		Assert.True(menu.transparentBackgroudImage.activeSelf);
		Run(1f);
		Assert.True(menu.facebookButton.activeSelf);
		Assert.True(menu.rateUsButton.activeSelf);
		Assert.Equal(28.18f, menu.slidingBackground.transform.localPosition.x, 2);

		menu.knobArrowButtonClicked();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(joystick.activeSelf);
		Assert.False(menu.facebookButton.activeSelf);
		Assert.False(menu.transparentBackgroudImage.activeSelf);

		menu.knobArrowButtonClicked();
		UnityEngine.Object.Destroy(menu.gameObject);
		Run(0.02f);
		Assert.True(joystick.activeSelf);
	}
}
