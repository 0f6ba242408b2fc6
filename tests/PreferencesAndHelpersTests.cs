// J25 preferences, records and scene loads (ControllerScript, MySceneManager) and J26 scene helpers,
// each run by the engine as a scene would hold it.
using UnityEngine;
using Xunit;

public class PreferencesAndHelpersTests : GameTest
{
	// ---- J25 ----

	// J25: sound off stops the menu music and keeps it off on the next main menu; sound on plays it again.
	[Fact]
	public void SoundToggleStopsAndRestartsTheMenuMusic()
	{
		Load("MainMenuScene");
		AudioSource music = SoundEffectManager.instance.menuSound;
		Assert.True(ControllerScript.isSoundOn());
		Assert.True(music.isPlaying);

		ControllerScript.toggleSoundOnOff(false);
		Assert.False(ControllerScript.isSoundOn());
		Assert.False(music.isPlaying);
		Load("MainMenuScene");
		Assert.False(music.isPlaying);

		ControllerScript.toggleSoundOnOff(true);
		Assert.True(ControllerScript.isSoundOn());
		Assert.True(music.isPlaying);
	}

	// J25: team names by mode. World cup and league and sudden death count from 0; other modes from 1,
	// where 0 (map level 12) names the last team (slip 3).
	[Theory]
	[InlineData(GameConstants.GameMode.MAP, GameModeManager.GameMode.MAP, 0, "NPL")]
	[InlineData(GameConstants.GameMode.WORLDCUP, GameModeManager.GameMode.NONE, 0, "RMD")]
	[InlineData(GameConstants.GameMode.SUDDEN_DEATH, GameModeManager.GameMode.NONE, 0, "RMD")]
	public void TeamNamesByMode(GameConstants.GameMode mode, GameModeManager.GameMode managerMode, int team, string name)
	{
		GameConstants.mode = mode;
		GameModeManager.mode = managerMode;
		Assert.Equal(name, ControllerScript.getTeamNameInt(team));
	}

	static int[] Enemy()
	{
		return new[] { GameConstants.ENEMY_DEFENCE_VALUE, GameConstants.ENEMY_SPEED_VALUE, GameConstants.ENEMY_ATTACK_VALUE,
			GameConstants.ENEMY_QUICKNESS_VALUE, GameConstants.ENEMY_KICK_VALUE };
	}

	// J25: each team number sets the opponent's strengths (12 and 0 their own); numbers past 12 keep them.
	[Fact]
	public void TeamNumbersSetTheEnemyStrengths()
	{
		ControllerScript.getTeamNameInt(12);
		Assert.Equal(new[] { 82, 85, 75, 45, 70 }, Enemy());
		ControllerScript.getTeamNameInt(0);
		Assert.Equal(new[] { 80, 70, 75, 45, 64 }, Enemy());
		ControllerScript.getTeamNameInt(11);
		Assert.Equal(new[] { 90, 90, 90, 40, 100 }, Enemy());
		ControllerScript.getTeamNameInt(13);
		Assert.Equal(new[] { 90, 90, 90, 40, 100 }, Enemy());
	}

	// J25: a Load*Scene sets the time scale back to 1 (a paused game leaves it at 0) and loads its scene:
	// those no other test reaches.
	[Theory]
	[InlineData("LoadVictoryMenuScene", "Victory Scene")]
	[InlineData("LoadTrainingScene", "Training_Match")]
	public void LoadSceneUnpausesAndLoads(string method, string scene)
	{
		Time.timeScale = 0f;

		typeof(ControllerScript).GetMethod(method).Invoke(null, null);
		Run(0.1f);

		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	// J25: MySceneManager in TeamSelectionScene opens the tournament menu in a tournament, else the team
	// select menu.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MySceneManagerPicksTheMenu(bool tournament)
	{
		ControllerScript.isTorunament = tournament;
		Load("TeamSelectionScene");

		Assert.Equal(tournament, Find<TorunamentLevelsMenuManager>() != null);
		Assert.Equal(!tournament, Find<CustomizePlayerMenuListener>() != null);
	}

	// ---- J26 ----

	// J26: SmoothFollow ends distance units behind the shadow ball along its yaw, height above it, looking at it.
	[Fact]
	public void SmoothFollowSettlesBehindTheShadowBall()
	{
		GameObject ball = new GameObject("ShadowBall");
		ball.tag = "ShadowBall";
		ball.transform.position = new Vector3(10f, 0f, 0f);
		ball.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		SmoothFollow follow = new GameObject("FollowCamera").AddComponent<SmoothFollow>();

		Run(5f);

		Vector3 p = follow.transform.position;
		Assert.Equal(0f, p.x, 2);
		Assert.Equal(5f, p.y, 2);
		Assert.Equal(0f, p.z, 2);
		Vector3 look = (ball.transform.position - p).normalized;
		Assert.True(Vector3.Distance(look, follow.transform.forward) < 0.01f);
	}

	// J26: AutoStretchSprite fills the orthographic screen (17.78 x 10 units at 1280 x 720): keeping the
	// aspect it covers the whole screen at one scale on both axes, else each axis matches the screen.
	[Theory]
	[InlineData(400, 200, true, 5f, 5f)]
	[InlineData(200, 400, true, 8.889f, 8.889f)]
	[InlineData(400, 200, false, 4.444f, 5f)]
	public void AutoStretchSpriteFillsTheScreen(int width, int height, bool keepAspect, float x, float y)
	{
		Camera camera = MenuScenes.Camera("Main Camera");
		camera.orthographic = true;
		GameObject background = new GameObject("Background");
		background.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100f);
		background.AddComponent<AutoStretchSprite>().KeepAspectRatio = keepAspect;

		Run(0.1f);

		Assert.Equal(x, background.transform.localScale.x, 2);
		Assert.Equal(y, background.transform.localScale.y, 2);
	}

	// J26: CircularProgressBar paints its child green and keeps its fill at the parent's.
	[Fact]
	public void CircularProgressBarFollowsTheParentFill()
	{
		CircularProgressBar bar = MenuScenes.Make<CircularProgressBar>("ProgressBar");
		bar.parent.fillAmount = 0.3f;
		Run(0.05f);
		Assert.Equal(0.3f, bar.child.fillAmount);
		Assert.Equal(Color.green, bar.child.color);

		bar.parent.fillAmount = 0.75f;
		Run(0.05f);
		Assert.Equal(0.75f, bar.child.fillAmount);
	}

	// J26: DancingGirlsManager starts one of dance_1..dance_3 on every dancer, the same for all.
	[Fact]
	public void DancingGirlsAllDanceTheSameDance()
	{
		DancingGirlsManager girls = MenuScenes.Make<DancingGirlsManager>("DancingGirls", null, g =>
		{
			for (int i = 0; i < 3; i++)
			{
				Animation animation = MenuScenes.Child(g.transform, "Girl" + i).AddComponent<Animation>();
				for (int d = 1; d <= 3; d++) animation.AddClip(new AnimationClip { wrapMode = WrapMode.Loop }, "dance_" + d);
			}
		});

		Animation first = girls.transform.GetChild(0).GetComponent<Animation>();
		string dance = null;
		for (int d = 1; d <= 3; d++) if (first.IsPlaying("dance_" + d)) dance = "dance_" + d;
		Assert.NotNull(dance);
		for (int i = 0; i < 3; i++)
		{
			Animation animation = girls.transform.GetChild(i).GetComponent<Animation>();
			for (int d = 1; d <= 3; d++) Assert.Equal("dance_" + d == dance, animation.IsPlaying("dance_" + d));
		}
	}

	// J26: DestroyEffects removes its effect 4 s after it starts; DestroySelf (the loading menu) on the first frame.
	[Fact]
	public void EffectsGoAfterFourSecondsAndTheLoadingMenuAtOnce()
	{
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<DestroyEffects>();
		GameObject loading = (GameObject)Object.Instantiate(Resources.Load("SubMenus/LoadingMenu"));
		Assert.True(loading != null);

		Run(0.02f);
		Assert.True(loading == null);
		Run(3.8f);
		Assert.True(effect != null);
		Run(0.3f);
		Assert.True(effect == null);
	}

	// J26: FPSTest asks for 60 frames a second and shows the rate every half second.
	[Fact]
	public void FpsTestShowsTheFrameRate()
	{
		GameObject counter = new GameObject("FPS");
		UILabel label = counter.AddComponent<UILabel>();
		counter.AddComponent<FPSTest>();

		Run(0.6f);

		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal("FPS = 50.00", label.text);
	}

	// Stands for the colour picker's parts (outside the project) that receive ColorHuePicker's messages.
	class PickerPart : MonoBehaviour
	{
		public float hue = -1f;
		public Vector3 dragPoint;
		void SetHue(float h) { hue = h; }
		void SetDragPoint(Vector3 point) { dragPoint = point; }
	}

	// J26: ColorHuePicker broadcasts a drag's x as the hue to its parent and everything under it, and
	// puts its drag point at a colour's hue.
	[Fact]
	public void ColorHuePickerSendsTheHue()
	{
		GameObject picker = new GameObject("ColorPicker");
		PickerPart whole = picker.AddComponent<PickerPart>();
		GameObject hueBar = MenuScenes.Child(picker.transform, "HueBar");
		PickerPart bar = hueBar.AddComponent<PickerPart>();
		hueBar.AddComponent<ColorHuePicker>();
		PickerPart field = MenuScenes.Child(picker.transform, "SaturationField").AddComponent<PickerPart>();

		hueBar.SendMessage("OnDrag", new Vector3(0.3f, 0.8f, 0f));
		hueBar.SendMessage("SetColor", new HSBColor(0.6f, 1f, 1f));

		Assert.Equal(new[] { 0.3f, 0.3f, 0.3f }, new[] { whole.hue, bar.hue, field.hue });
		Assert.Equal(new Vector3(0.6f, 0f, 0f), bar.dragPoint);
		Assert.Equal(Vector3.zero, whole.dragPoint);
	}

	// J26: ExampleColorReceiver shows the colour it receives as a hex label.
	[Fact]
	public void ExampleColorReceiverShowsTheColourInHex()
	{
		MenuScenes.Camera("Main Camera");
		GameObject receiver = new GameObject("ColorReceiver");
		receiver.AddComponent<ExampleColorReceiver>();
		Run(0.02f);
		Assert.Equal("#000000", GUI.lastLabel);

		receiver.SendMessage("OnColorChange", new HSBColor(0.5f, 1f, 1f));
		Run(0.02f);
		Assert.Equal("#00FFFF", GUI.lastLabel);
	}

	// J26: OpenUrlOnButtonClick opens the store page of its Android id when clicked.
	[Fact]
	public void OpenUrlButtonOpensTheStorePage()
	{
		OpenUrlOnButtonClick button = MenuScenes.Make<OpenUrlOnButtonClick>("OtherGameButton", null, b => b.androidURL = "com.example.other");
		button.SendMessage("OnClick");
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.other" }, EngineHost.OpenedUrls);
	}

	class IdleListener : MonoBehaviour
	{
		public bool idle;
		void playIdleAnimation() { idle = true; }
	}

	// J26: EnemyInstantiationScript puts the model of opponent team2 under itself as "Hips" and starts idling.
	[Fact]
	public void EnemyInstantiationLoadsTheOpponentModel()
	{
		EngineHost.RegisterResource("Prefabs/Opponents/Opponent_3", () =>
		{
			GameObject model = new GameObject("Opponent_3");
			MenuScenes.Child(model.transform, "Kit3");
			return model;
		});
		ControllerScript.team2 = 3;

		EnemyInstantiationScript enemy = MenuScenes.Make<EnemyInstantiationScript>("Enemy", null, e => e.gameObject.AddComponent<IdleListener>());

		Transform hips = enemy.transform.Find("Hips");
		Assert.NotNull(hips);
		Assert.NotNull(hips.Find("Kit3"));
		Assert.Equal(new Vector3(1f, 0.99f, 1f), hips.localPosition);
		Assert.True(enemy.GetComponent<IdleListener>().idle);
	}

	static void Tap(KeyCode key)
	{
		EngineHost.PressKey(key);
		Run(0.02f);
		EngineHost.ReleaseKey(key);
		Run(0.02f);
	}

	// J26: in a match the testing keys hide (A) and bring back (S) both keepers and jump the clock to
	// 45 minutes (D), only while Testing.testing is set.
	[Fact]
	public void TestingKeysActOnlyWhileTesting()
	{
		Load("Football_Match");
		CoreGame game = Find<CoreGame>();
		Testing.testing = false;
		Tap(KeyCode.A);
		Assert.True(game.goalKeeperOwn.activeSelf);

		Testing.testing = true;
		Tap(KeyCode.A);
		Assert.False(game.goalKeeperOwn.activeSelf);
		Assert.False(game.goalKeeperOpponent.activeSelf);
		Tap(KeyCode.S);
		Assert.True(game.goalKeeperOwn.activeSelf);
		Assert.True(game.goalKeeperOpponent.activeSelf);
		Tap(KeyCode.D);
		Assert.InRange(game.scorerTime.timeMatch, 45f * 60f, 45f * 60f + 1f);
	}

	// J26: GameStatsScript's counts are cleared when a match starts; the bomb expose time is kept.
	[Fact]
	public void MatchStartClearsTheStats()
	{
		GameStatsScript.ownTeamGoals = GameStatsScript.otherTeamGoals = 3;
		GameStatsScript.ownTeamPasses = GameStatsScript.otherTeamPasses = 12;
		GameStatsScript.ownTeamAttacks = GameStatsScript.otherTeamCorner = GameStatsScript.totalOpponentDeaths = 2;
		GameStatsScript.bombExposeTime = 4f;

		Application.LoadLevel("Football_Match");
		Run(0.02f);

		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0 }, new[] { GameStatsScript.ownTeamGoals, GameStatsScript.otherTeamGoals,
			GameStatsScript.ownTeamPasses, GameStatsScript.otherTeamPasses, GameStatsScript.ownTeamAttacks,
			GameStatsScript.otherTeamCorner, GameStatsScript.totalOpponentDeaths });
		Assert.Equal(4f, GameStatsScript.bombExposeTime);
	}
}
