// The host's part for the match (what Unity's scene and prefab files hold): builds Football_Match,
// Training_Match and the position-marker prefabs CoreGame loads, from code, with the components and
// fields the match scripts expect, and plays the local side the way a user would (User).
// Pitch: 100 x 60 units centred at the origin; goal lines at z = -50 and 50, touchlines at x = -30 and
// 30. In the first half the local side defends -z; the camera watches from the +x side, so the stick's
// right runs toward +z.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class MatchScenes
{
	// Formation (3-4-3) of the side defending -z: x, distance from the halfway line, type (0 defender,
	// 1 middler, 2 attacker). The first two kick off.
	static readonly float[,] Formation = { { 0, 8, 2 }, { -14, 8, 2 }, { 14, 8, 2 }, { -21, 20, 1 }, { -7, 20, 1 }, { 7, 20, 1 }, { 21, 20, 1 }, { -15, 35, 0 }, { 0, 35, 0 }, { 15, 35, 0 } };
	static readonly float[,] KickOff = { { 0, 3, 2 }, { -12, 3, 2 }, { 12, 3, 2 }, { -20, 14, 1 }, { -7, 14, 1 }, { 7, 14, 1 }, { 20, 14, 1 }, { -14, 30, 0 }, { 0, 30, 0 }, { 14, 30, 0 } };
	// Every clip Player and CoreGame play: looping ones (1.5 s) and one-shot ones with their lengths in
	// seconds; the keeper's Animator states with theirs.
	static readonly string[] Clips = { "rest1", "rest2", "rest3", "rest4", "rest5", "running", "sprint_running", "walking" };
	static readonly string[] OnceClips = { "pass", "shoot", "PowerShoot", "throw", "tackle", "jump_backwards", "celeb_1", "celeb_2", "celeb_3", "celeb_4" };
	static readonly float[] OnceLengths = { 1f, 1.5f, 1f, 1.2f, 1f, 0.8f, 3f, 3f, 3f, 3f };
	static readonly string[] KeeperStates = { "idle", "walk", "shoot", "throw", "catch", "stops_left", "stops_right" };
	static readonly float[] KeeperLengths = { 1f, 0.5f, 1f, 1f, 0.6f, 1f, 1f };

	public static void Register()
	{
		EngineHost.RegisterScene("Football_Match", FootballMatch);
		EngineHost.RegisterScene("Training_Match", TrainingMatch);
		Positions("GroundPositions/Set1PlayerTeamPositions", Formation, -1);
		Positions("GroundPositions/Set1OppnentTeamPositions", Formation, 1);
		Positions("GroundPositions/KickOffPlayerTeamPositions", KickOff, -1);
		Positions("GroundPositions/KickOffOppnentTeamPositions", KickOff, 1);
	}

	// Markers: a root whose inactive children carry a Player component only for its type.
	static void Positions(string path, float[,] spots, float side)
	{
		EngineHost.RegisterResource(path, () =>
		{
			GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			for (int i = 0; i < spots.GetLength(0); i++)
			{
				GameObject marker = At(root.transform, "Position" + i, new Vector3(spots[i, 0], 0f, side * spots[i, 1]));
				marker.SetActive(false);
				marker.AddComponent<Player>().type = (Player.TypePlayer)(int)spots[i, 2];
			}
			return root;
		});
	}

	public static void FootballMatch()
	{
		Forget();
		MenuScenes.SoundManager();
		// The ads object the HUD, the round-up menu and the goal HUD's banner look for.
		MenuScenes.Make<AdController>("UI", "UI");
		Transform center = At(null, "Center", Vector3.zero).transform;
		Ball ball = MakeBall(new Vector3(1.8f, 0.15f, 0f));
		Transform gate = At(null, "GroundEntryGate", new Vector3(40f, 0f, 0f)).transform;
		// goalPosition1 is the goal the local side attacks first, goalPosition2 the other; each faces the pitch.
		GameObject goalPosition1 = At(null, "GoalPosition1", new Vector3(0f, 0f, 50f), 180f);
		GameObject goalPosition2 = At(null, "GoalPosition2", new Vector3(0f, 0f, -50f));
		Material[] localKit = Kit(), visitKit = Kit();
		for (int i = 0; i < Formation.GetLength(0); i++)
			MakePlayer("Player" + (i + 1), "PlayerTeam1", new Vector3(KickOff[i, 0], 0f, -KickOff[i, 1]), 0f, localKit, goalPosition1.transform, gate);
		for (int i = 0; i < Formation.GetLength(0); i++)
			MakePlayer("Opponent" + (i + 1), "OponentTeam", new Vector3(KickOff[i, 0], 0f, KickOff[i, 1]), 180f, visitKit, goalPosition2.transform, gate);
		GoalKeeper keeperOwn = MakeKeeper("GoalKeeperOwn", "GoalKeeper", -1, localKit);
		GoalKeeper keeperOpponent = MakeKeeper("GoalKeeperOpponent", "GoalKeeper_Opponent", 1, visitKit);

		Camera camera = MenuScenes.Camera("Main Camera");
		camera.transform.position = new Vector3(16.8f, 4f, 0f);
		Camera_Script follow = camera.gameObject.AddComponent<Camera_Script>();
		camera.gameObject.AddComponent<AudioSource>();
		CoreGame game = camera.gameObject.AddComponent<CoreGame>();
		camera.gameObject.AddComponent<Testing>().coreGame = game;

		// The HUD: the play panel, the goal panel, the goal label and the button listener.
		GameObject hud = At(null, "HUD", Vector3.zero);
		hud.tag = "HUD";
		GameObject play = At(hud.transform, "GameplayHud", Vector3.zero);
		MenuScenes.Label(play.transform, "ScoreLabel").gameObject.AddComponent<ScoreHUD>();
		ScorerTimeHUD clock = MenuScenes.Label(play.transform, "TimeLabel").gameObject.AddComponent<ScorerTimeHUD>();
		MenuScenes.Label(play.transform, "Team1Name").gameObject.AddComponent<HudScript>();
		MenuScenes.Label(play.transform, "Team2Name").gameObject.AddComponent<HudScript>();
		MenuScenes.Button(play.transform, "PauseButton").AddComponent<HudScript>();
		GameObject passButton = MenuScenes.Button(play.transform, "PassButton");
		At(play.transform, "Joystick", Vector3.zero).tag = "MobileJoystick";
		GameObject goalHud = At(hud.transform, "GoalHud", Vector3.zero);
		goalHud.SetActive(false);
		MenuScenes.Fill(goalHud.AddComponent<GoalHud>());
		GameObject goalLabel = MenuScenes.Label(hud.transform, "GoalLabel").gameObject;
		goalLabel.tag = "GoalLabel";
		goalLabel.transform.localScale = Vector3.zero;
		Listener(hud.transform, ball);
		// NGUI draws the HUD apart from the pitch; its button colliders stay clear of play.
		hud.transform.position = new Vector3(0f, -1000f, 0f);

		// Each end: goal trigger, penalty area, goal-line trigger with its corner spots, goal-kick spot.
		GameObject[] goals = new GameObject[2], areas = new GameObject[2], corners = new GameObject[2], kicks = new GameObject[2];
		for (int e = 0; e < 2; e++)
		{
			float s = e == 0 ? -1f : 1f;
			GoalKeeper keeper = e == 0 ? keeperOwn : keeperOpponent;
			kicks[e] = At(null, "SaquePorteria" + (e + 1), new Vector3(0f, 0.15f, s * 44.5f), e == 0 ? 0f : 180f);
			goals[e] = Trigger("GoalTrigger" + (e + 1), e == 0 ? "Goal_Trigger_Own" : "Goal_Trigger_Opponent", new Vector3(0f, 1.22f, s * 51f), new Vector3(7.32f, 2.44f, 2f));
			Goal goal = goals[e].AddComponent<Goal>();
			goal.goalKeeper = keeper.gameObject;
			goal.ingame = game;
			goal.gameplayHud = play;
			goal.goalHud = goalHud;
			// The area reaches 3 units behind the goal line, where the keeper's goal-kick run-up ends.
			areas[e] = Trigger("AreaTrigger" + (e + 1), null, new Vector3(0f, 5f, s * 42f), new Vector3(32f, 10f, 22f));
			areas[e].AddComponent<Area>().goalkeeper = keeper;
			corners[e] = Trigger("CornerTrigger" + (e + 1), e == 0 ? "Corner_own" : "Corner_opponent", new Vector3(0f, 10f, s * 55.6f), new Vector3(60f, 20f, 8.8f));
			At(corners[e].transform, "CornerLeft", new Vector3(-29.5f, 0.18f, s * 49.5f));
			At(corners[e].transform, "CornerRight", new Vector3(29.5f, 0.18f, s * 49.5f));
			Corner_Script corner = corners[e].AddComponent<Corner_Script>();
			corner.area = areas[e];
			corner.goalKeeper = keeper.gameObject;
			corner.point_goalkick = kicks[e].transform;
			Trigger("SideTrigger" + (e + 1), "SideTrigger", new Vector3(s * 35f, 10f, 0f), new Vector3(10f, 20f, 100f));
		}

		game.gameplayHud = play;
		game.goalHud = goalHud;
		game.Ball = game.sphere = ball;
		game.inGame = game;
		game.center = center;
		game.goal_kick_own = kicks[0].transform;
		game.goal_kick_opponent = kicks[1].transform;
		game.goalKeeperOwn = keeperOwn.gameObject;
		game.goalKeeperOpponent = keeperOpponent.gameObject;
		game.goalPosition1 = goalPosition1;
		game.goalPosition2 = goalPosition2;
		game.saquePorteria1 = kicks[0];
		game.saquePorteria2 = kicks[1];
		game.cornerTrigger1 = corners[0];
		game.cornerTrigger2 = corners[1];
		game.goalTrigger1 = goals[0];
		game.goalTrigger2 = goals[1];
		game.areaTrigger1 = areas[0];
		game.areaTrigger2 = areas[1];
		game.scorerTime = clock;
		game.passButtonHUDLabel = passButton.GetComponentInChildren<UILabel>();
		game.passButtonHUDSprite = passButton.GetComponent<UISprite>();
		game.finalSound = new AudioClip();
		Materials(game);
		game.playerShirt = localKit[0];
		game.playerSkin = localKit[1];
		game.playerShoes = localKit[2];
		game.opponentPlayerShirt = visitKit[0];
		game.opponentPlayerSkin = visitKit[1];
		game.opponentPlayerShoe = visitKit[2];
		GameObject ground = At(null, "Ground", Vector3.zero);
		ground.AddComponent<MeshRenderer>().sharedMaterials = new[] { game.groundTexture };
	}

	// Practice: four local players, the ball at the first one's feet, the camera with CoreTraining (made
	// first, as its Awake sets the training mode the players' Awake reads), the HUD and the steps.
	public static void TrainingMatch()
	{
		Forget();
		MenuScenes.SoundManager();
		Camera camera = MenuScenes.Camera("Main Camera");
		camera.transform.position = new Vector3(15f, 4f, -5f);
		camera.gameObject.AddComponent<Camera_Script>();
		CoreTraining training = camera.gameObject.AddComponent<CoreTraining>();
		Ball ball = MakeBall(new Vector3(0f, 0.15f, -4.4f));
		Transform goal = At(null, "GoalPosition", new Vector3(0f, 0f, 50f), 180f).transform;
		Transform gate = At(null, "GroundEntryGate", new Vector3(40f, 0f, 0f)).transform;
		Material[] kit = Kit();
		Vector3[] spots = { new Vector3(0f, 0f, -5f), new Vector3(-6f, 0f, 3f), new Vector3(6f, 0f, 3f), new Vector3(0f, 0f, 10f) };
		for (int i = 0; i < spots.Length; i++)
		{
			Player p = MakePlayer("Player" + (i + 1), "PlayerTeam1", spots[i], 0f, kit, goal, gate);
			p.initialPosition = p.originalPosition = spots[i];
			if (i == 0) ball.owner = p.gameObject;
		}
		training.Ball = training.sphere = ball;
		training.center = At(null, "Center", Vector3.zero).transform;
		Materials(training);

		GameObject hud = At(null, "HUD", Vector3.zero);
		hud.tag = "HUD";
		GameObject passButton = MenuScenes.Button(hud.transform, "PassButton");
		training.passButtonHUDLabel = passButton.GetComponentInChildren<UILabel>();
		training.passButtonHUDSprite = passButton.GetComponent<UISprite>();
		Listener(hud.transform, ball);
		PlayerTrainingManager steps = At(hud.transform, "TrainingSteps", Vector3.zero).AddComponent<PlayerTrainingManager>();
		MenuScenes.Fill(steps);
		hud.transform.position = new Vector3(0f, -1000f, 0f);
	}

	// ---- the user ----
	static readonly KeyCode[] Arrows = { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow };
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
	static bool passHeld;
	static float kickLeft;

	// Plays the local side for one frame as a user would; call it before each EngineHost.Frame(dt). It
	// taps pass at the local kick-off, corner and throw-in, runs the controlled player at the ball with
	// the arrow keys, carries the ball toward the goal he attacks and holds kick for 0.15 s from 16 units.
	public static void User(float dt)
	{
		CoreGame game = Object.FindObjectOfType<CoreGame>();
		HudButtonListener hud = Object.FindObjectOfType<HudButtonListener>();
		if (game == null || hud == null)
		{
			Steer(Vector3.zero, null);
			return;
		}
		Ball ball = game.sphere;
		if (passHeld)
		{
			hud.passButtonReleased();
			passHeld = false;
		}
		if (kickLeft > 0f && (kickLeft -= dt) <= 0f) hud.kickButtonReleased();
		CoreGame.InGameState state = game.GetState();
		bool localRestart = (state == CoreGame.InGameState.CORNER_CHASING || state == CoreGame.InGameState.THROW_IN_CHASING)
			&& game.candidateToThrowIn != null && game.candidateToThrowIn.tag == "PlayerTeam1";
		if (localRestart || (state == CoreGame.InGameState.PREPARE_TO_KICK_OFF && game.passer.GetState() == Player.Player_State.KICK_OFFER))
		{
			hud.passButtonPressed();
			passHeld = true;
		}
		GameObject me = ball.inputPlayer;
		if (state != CoreGame.InGameState.PLAYING || me == null)
		{
			Steer(Vector3.zero, null);
			return;
		}
		Vector3 target = ball.transform.position;
		if (ball.owner == me)
		{
			Transform goal = me.GetComponent<Player>().goalPosition;
			target = goal.position;
			if (kickLeft <= 0f && Vector3.Distance(me.transform.position, goal.position) < 16f && goal.InverseTransformPoint(me.transform.position).z > 4f)
			{
				hud.kickButtonPressed();
				kickLeft = 0.15f;
			}
		}
		Steer(target - me.transform.position, Camera.main.transform);
	}

	// A new scene starts with the user's hands off the keys.
	static void Forget()
	{
		foreach (KeyCode key in held) EngineHost.ReleaseKey(key);
		held.Clear();
		passHeld = false;
		kickLeft = 0f;
	}

	// Holds the arrow keys that point along direction in the camera's view.
	static void Steer(Vector3 direction, Transform view)
	{
		direction.y = 0f;
		var want = new HashSet<KeyCode>();
		if (view != null && direction.magnitude > 0.5f)
		{
			Vector3 forward = view.forward;
			forward.y = 0f;
			float h = Vector3.Dot(direction.normalized, view.right), v = Vector3.Dot(direction.normalized, forward.normalized);
			if (h > 0.38f) want.Add(KeyCode.RightArrow);
			if (h < -0.38f) want.Add(KeyCode.LeftArrow);
			if (v > 0.38f) want.Add(KeyCode.UpArrow);
			if (v < -0.38f) want.Add(KeyCode.DownArrow);
		}
		foreach (KeyCode key in Arrows)
		{
			if (want.Contains(key) && held.Add(key)) EngineHost.PressKey(key);
			else if (!want.Contains(key) && held.Remove(key)) EngineHost.ReleaseKey(key);
		}
	}

	static HudButtonListener Listener(Transform hud, Ball ball)
	{
		GameObject go = At(hud, "HudButtonListener", Vector3.zero);
		go.tag = "HudButtonListener";
		HudButtonListener listener = go.AddComponent<HudButtonListener>();
		listener.sphere = ball;
		MenuScenes.Fill(listener);
		return listener;
	}

	static Ball MakeBall(Vector3 position)
	{
		GameObject go = At(null, "Ball", position);
		go.tag = "Ball";
		go.AddComponent<SphereCollider>().radius = 0.15f;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = 4f;
		body.drag = 0.5f;
		go.AddComponent<TrailRenderer>().enabled = false;
		return go.AddComponent<Ball>();
	}

	// A player: clips, capsule, kinematic body, audio, the foot node the ball sits at, the bones Player
	// looks up, a skinned mesh child wearing the kit.
	static Player MakePlayer(string name, string tag, Vector3 position, float yaw, Material[] kit, Transform goal, Transform gate)
	{
		GameObject go = At(null, name, position, yaw);
		go.tag = tag;
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in Clips) animation.AddClip(Clip(clip, 1.5f, WrapMode.Loop), clip);
		for (int i = 0; i < OnceClips.Length; i++) animation.AddClip(Clip(OnceClips[i], OnceLengths[i], WrapMode.Once), OnceClips[i]);
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, 1f, 0f);
		capsule.height = 2f;
		capsule.radius = 0.35f;
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<AudioSource>();
		Transform node = At(go.transform, "nodeBall", go.transform.TransformPoint(new Vector3(0f, 0.15f, 0.75f))).transform;
		Transform hips = At(go.transform, "Bip001", go.transform.TransformPoint(new Vector3(0f, 1f, 0f))).transform;
		At(hips, "Bip001 L Foot", go.transform.TransformPoint(new Vector3(-0.15f, 0.1f, 0.1f)));
		At(hips, "Bip001 R Hand", go.transform.TransformPoint(new Vector3(0.35f, 1.9f, 0.1f)));
		At(hips, "Bip001 Head", go.transform.TransformPoint(new Vector3(0f, 1.7f, 0f)));
		At(go.transform, "Body", position).AddComponent<SkinnedMeshRenderer>().sharedMaterials = kit;
		Player player = go.AddComponent<Player>();
		player.nodeBall = node;
		player.goalPosition = goal;
		player.groundEntryGatePosition = gate.gameObject;
		player.passSound = new AudioClip();
		player.kickSound = new AudioClip();
		player.skitSound = new AudioClip();
		return player;
	}

	// A keeper on his goal line (side -1 or 1) facing the pitch, with the Animator states GoalKeeper plays.
	static GoalKeeper MakeKeeper(string name, string tag, float side, Material[] kit)
	{
		Vector3 home = new Vector3(0f, 0f, side * 48.5f);
		GameObject go = At(null, name, home, side < 0 ? 0f : 180f);
		go.tag = tag;
		Animator animator = go.AddComponent<Animator>();
		animator.defaultState = "idle";
		for (int i = 0; i < KeeperStates.Length; i++) animator.stateLengths[KeeperStates[i]] = KeeperLengths[i];
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, 1.1f, 0f);
		capsule.height = 2.2f;
		capsule.radius = 0.5f;
		go.AddComponent<Rigidbody>().isKinematic = true;
		At(go.transform, "Body", home).AddComponent<SkinnedMeshRenderer>().sharedMaterials = kit;
		GoalKeeper keeper = go.AddComponent<GoalKeeper>();
		keeper.initial_Position = keeper.rest_Position = home;
		return keeper;
	}

	// One clip asset a name, shared by every player and kept across scenes, as Unity's are.
	static readonly Dictionary<string, AnimationClip> clipAssets = new Dictionary<string, AnimationClip>();
	static AnimationClip Clip(string name, float length, WrapMode wrap)
	{
		AnimationClip clip;
		if (clipAssets.TryGetValue(name, out clip)) return clip;
		clip = new AnimationClip();
		clip.length = length;
		clip.wrapMode = wrap;
		clipAssets[name] = clip;
		return clip;
	}

	// Shirt, skin and shoes.
	static Material[] Kit()
	{
		return new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
	}

	// Gives every public Material field of the script a material of its own.
	static void Materials(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Diffuse")));
	}

	static GameObject Trigger(string name, string tag, Vector3 center, Vector3 size)
	{
		GameObject go = At(null, name, center);
		if (tag != null) go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return go;
	}

	// An object at a world position and yaw, under parent when given.
	static GameObject At(Transform parent, string name, Vector3 position, float yaw = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		return go;
	}
}
