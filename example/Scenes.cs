// The game's five scenes, built in code as the Unity editor held them, and registered for Application.LoadLevel.
// Art is named blank textures, sounds are named clips with a length, prefabs are templates out of play.
// The camera shows 16 x 10 world units around (0, 0); the sea's surface is at y = -0.3, where the whale swims at -0.4.
using UnityEngine;

/// <summary>
/// Every builder here only creates objects, adds components and fills their fields; none of them
/// runs game logic itself, and a template passed through Host.Prefab is kept out of play.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Play.Start calls Register before Host.Load("Preload"), so all five names are in
		// Host.Scenes before the first load.
		Host.Scenes["Preload"] = Preload;
		Host.Scenes["Lobby"] = Lobby;
		Host.Scenes["Controls"] = Controls;
		Host.Scenes["Credits"] = Credits;
		Host.Scenes["Gameplay"] = Gameplay;
	}

	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static GameObject Shown(string name, string texture, float x, float y, float z, Transform parent = null)
	{
		// The texture's name is what Play.Show prints for this object, so it is the only trace of
		// the art.
		GameObject go = Make(name, x, y, z, parent);
		go.AddComponent<Renderer>().material.mainTexture = Tex(texture);
		return go;
	}

	static TextMesh Text(string name, float x, float y, float z, Transform parent = null)
	{
		GameObject go = Make(name, x, y, z, parent);
		// The bare Renderer is needed because Play.Show skips any object without an enabled
		// Renderer, so a TextMesh alone would never be printed.
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	static BoxCollider Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// A depth of 2 gives each box a z extent of ±1 around its object, so boxes whose objects
		// differ in z by up to 2 still meet; width and height are multiplied by the object's x and
		// y scale.
		box.size = new Vector3(width, height, 2f);
		box.isTrigger = trigger;
		return box;
	}

	static Texture2D Tex(string name)
	{
		// Two calls with one name give two distinct objects: ControlsPanel's starting texture is
		// not the same object as controls.controls1, though both print as controls-1.
		Texture2D t = new Texture2D(1, 1);
		t.name = name;
		return t;
	}

	/// <summary>
	/// The length in seconds is what AudioSource.isPlaying measures play time against, so it
	/// decides when a sound that does not loop stops being heard.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return new AudioClip(name, seconds); }

	/// <summary>
	/// Scale multiplies the local sizes of an object's boxes and children: the Whaler scaled to 1.5
	/// makes its 2-unit body box 3 units wide.
	/// </summary>
	static void Scale(GameObject go, float x, float y) { go.transform.localScale = new Vector3(x, y, 1f); }

	static void Camera()
	{
		// At z = -10 the camera is behind every object built here (the sky at z = 10 is the
		// farthest), so each gets a positive screen z and passes Play.Show's z > 0 test; the
		// game-over card at z = -5 gives p.z = 5.
		GameObject go = Make("Main Camera", 0f, 0f, -10f);
		// Camera.main finds the camera only through this tag.
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<CameraManager>();
	}

	/// <summary>
	/// Lobby, Credits and Gameplay each build one AudioQueue, with the mode for that scene; Preload
	/// and Controls build none.
	/// </summary>
	static void Music(MusicMode mode) { Make("AudioQueue", 0f, 0f, 0f).AddComponent<AudioQueue>().mode = mode; }

	static T Button<T>(string name, float x, float y, float z, ButtonType type, string level = "Lobby", Transform parent = null) where T : LobbyButton, new()
	{
		// The texture name is the button's name in lower case plus "-button", so "Play" shows
		// play-button; the 3 × 1.2 box is a collider, which is what Physics.Raycast can find, and
		// level keeps "Lobby" unless a caller passes another.
		GameObject go = Shown(name, name.ToLowerInvariant() + "-button", x, y, z, parent);
		Box(go, 3f, 1.2f);
		T button = go.AddComponent<T>();
		button.buttonType = type;
		button.levelToLoad = level;
		return button;
	}

	static LobbyManager Manager(bool lobbyOnClick)
	{
		LobbyManager manager = Make("LobbyManager", 0f, 0f, 0f).AddComponent<LobbyManager>();
		// ScoreBox at x = 14 and SwarmPopup at x = 15 lie outside the 16-unit-wide view around x =
		// 0, so they are built but not shown; HighScore is a child of ScoreBox and moves with it.
		manager.scoreBox = Shown("ScoreBox", "score-panel", 14f, 0f, -5f).transform;
		manager.scoreValue = Text("HighScore", 0f, -0.5f, -0.1f, manager.scoreBox);
		manager.swarmPopup = Shown("SwarmPopup", "swarm-popup", 15f, 0f, -5f).transform;
		// Only Credits passes true here.
		manager.LobbyOnClick = lobbyOnClick;
		return manager;
	}

	static void Preload()
	{
		// Preload builds no camera and nothing visible; every clip the game uses is attached to
		// this AudioManager.
		AudioManager audio = Make("AudioManager", 0f, 0f, -10f).AddComponent<AudioManager>();
		audio.music = new[] { Clip("game-track-1", 30f), Clip("game-track-2", 40f) };
		audio.lobby = Clip("lobby-theme", 60f);
		audio.credits = Clip("credits-theme", 45f);
		audio.splash = Clip("splash", 1f);
		audio.horn = Clip("horn", 1.5f);
		audio.ice = Clip("ice", 1f);
		audio.jump = Clip("jump", 0.5f);
		audio.drown = Clip("drown", 1.5f);
		audio.mine = Clip("explosion", 1.5f);
		audio.wham = Clip("wham", 0.7f);
		audio.gameOver = Clip("game-over", 2.5f);
		Make("SocialScores", 0f, 0f, 0f).AddComponent<SocialScores>();
		Make("PreloadSkip", 0f, 0f, 0f).AddComponent<PreloadSkip>();
	}

	static void Lobby()
	{
		Camera();
		Shown("LobbyBackground", "lobby-background", 0f, 0f, 5f);
		Manager(false);
		// Five buttons wobble; the Swarm button below also has type Scores but is a SwarmButton
		// and gets no Wobble.
		Button<LobbyButton>("Play", 0f, 1.5f, 0f, ButtonType.LoadLevel, "Gameplay").gameObject.AddComponent<Wobble>();
		Button<LobbyButton>("Controls", 0f, 0f, 0f, ButtonType.LoadLevel, "Controls").gameObject.AddComponent<Wobble>();
		Button<LobbyButton>("Credits", 0f, -1.5f, 0f, ButtonType.LoadLevel, "Credits").gameObject.AddComponent<Wobble>();
		Button<LobbyButton>("Scores", -5f, -3.5f, 0f, ButtonType.Scores).gameObject.AddComponent<Wobble>();
		Button<LobbyButton>("Quit", 5f, -3.5f, 0f, ButtonType.Quit).gameObject.AddComponent<Wobble>();
		Button<SwarmButton>("Swarm", 5f, 3.5f, 0f, ButtonType.Scores);
		// The penguin starts at x = -9, just beyond the view's left edge at -8.
		GameObject penguin = Shown("LobbyPenguin", "penguin-1", -9f, 0f, 0.5f);
		Scale(penguin, 0.6f, 0.6f);
		penguin.AddComponent<LobbyPenguin>();
		Music(MusicMode.Lobby);
	}

	static void Controls()
	{
		Camera();
		ControlsManager controls = Make("ControlsManager", 0f, 0f, 0f).AddComponent<ControlsManager>();
		controls.controls1 = Tex("controls-1");
		controls.controls2 = Tex("controls-2");
		// The panel starts on a texture named controls-1, the same name as controls1 but a
		// separate object.
		controls.controlsPanel = Shown("ControlsPanel", "controls-1", 0f, 0f, 0f).GetComponent<Renderer>();
	}

	static void Credits()
	{
		Camera();
		// The credit name is a TextMesh on its own object, not a child of CreditScroll.
		Make("CreditScroll", 0f, 0f, 0f).AddComponent<CreditScroll>().nameDisplay = Text("CreditName", 0f, 0f, 0f);
		Manager(true);
		Button<LobbyButton>("Back", -6f, -4f, 0f, ButtonType.Back);
		Music(MusicMode.Credits);
	}

	static void Gameplay()
	{
		Camera();
		Music(MusicMode.Game);
		Make("TheRussianJudge", 0f, 0f, 0f).AddComponent<TheRussianJudge>();
		Spooler();
		Player();
		Hud();
		GameOver();
		Ocean();
		Manager(false);
	}

	static Landscape Land(Locale locale, string layer, float y, float z, float halfWidth)
	{
		// The name joins locale and layer, e.g. "Atlantic-foreground", and the texture is its
		// lower-case form, "atlantic-foreground".
		GameObject go = Host.Prefab(Shown(locale + "-" + layer, locale.ToString().ToLowerInvariant() + "-" + layer, 0f, y, z));
		Scale(go, halfWidth, 1.5f);
		Landscape land = go.AddComponent<Landscape>();
		land.locale = locale;
		return land;
	}

	// an obstacle template out of play, and the body that the player hits
	static GameObject Obstacle(string name, float y, float halfWidth, float bodyY, float bodyWidth, float bodyHeight)
	{
		GameObject go = Host.Prefab(Shown(name, name.ToLowerInvariant(), 0f, y, -2f));
		Scale(go, halfWidth, 1f);
		// The body's local y and box are in the template's scaled space: the Whaler body at -0.1
		// with a 2-high box spans world y 0.2 - 1.1 = -0.9 up to 1.1.
		GameObject body = Make(name + "Body", 0f, bodyY, 0f, go.transform);
		Box(body, bodyWidth, bodyHeight);
		body.AddComponent<CollisionMesh>();
		return go;
	}

	static GameObject Leftover(string name, string texture)
	{
		GameObject go = Host.Prefab(Shown(name, texture, 0f, 0f, 0f));
		go.AddComponent<SplashCleanup>();
		return go;
	}

	static void Spooler()
	{
		GameObject sky = Shown("Sky", "sky", 0f, 2.5f, 10f);
		Scale(sky, 16f, 5f);
		sky.AddComponent<Sky>();
		LevelSpooler spooler = Make("LevelSpooler", 0f, 0f, 0f).AddComponent<LevelSpooler>();
		spooler.sky = sky.GetComponent<Renderer>();
		spooler.atlanticSky = Tex("atlantic-sky");
		spooler.australiaSky = Tex("australia-sky");
		spooler.oregonSky = Tex("oregon-sky");
		spooler.AtlanticForegrounds = new[] { Land(Locale.Atlantic, "foreground", 0.6f, 4f, 4f) };
		spooler.AtlanticBackgrounds = new[] { Land(Locale.Atlantic, "background", 1.6f, 8f, 6f) };
		spooler.AustraliaForegrounds = new[] { Land(Locale.Australia, "foreground", 0.6f, 4f, 4f) };
		spooler.AustraliaBackgrounds = new[] { Land(Locale.Australia, "background", 1.6f, 8f, 6f) };
		spooler.OregonForegrounds = new[] { Land(Locale.Oregon, "foreground", 0.6f, 4f, 4f) };
		spooler.OregonBackgrounds = new[] { Land(Locale.Oregon, "background", 1.6f, 8f, 6f) };

		// a whaler's hull reaches from above the surface down to y = -0.9
		Whaler whaler = Obstacle("Whaler", 0.2f, 1.5f, -0.1f, 2f, 2f).AddComponent<Whaler>();
		whaler.flippable = true;

		// a mine floats below the surface, as small as a whale's head
		GameObject mineObject = Obstacle("Mine", -2f, 0.5f, 0f, 1.6f, 1.6f);
		// This second Scale replaces the one Obstacle set, so the 1.6 box is 0.8 world units on
		// each side, centred at y = -2.
		Scale(mineObject, 0.5f, 0.5f);
		Mine mine = mineObject.AddComponent<Mine>();
		mine.explosion = Leftover("MineExplosion", "explosion");

		// a floe is turned over, as the game's planes are: its penguins stand at local y = -2, on the ice
		GameObject floeObject = Host.Prefab(Make("IceFloe", 0f, -1.6f, -2f));
		// This rotation maps local (x, y, z) to (x, -y, -z), so Ice at local y = -1.2 lands at
		// world y = -1.6 + 1.2 = -0.4, and a penguin at local y = -2 at 0.4.
		floeObject.transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
		Scale(floeObject, 1.5f, 1f);
		GameObject ice = Shown("Ice", "ice-floe", 0f, -1.2f, 0f, floeObject.transform);
		Box(ice, 2f, 1f);
		ice.AddComponent<CollisionMesh>();
		IceFloe floe = floeObject.AddComponent<IceFloe>();
		floe.flippable = true;
		GameObject penguin = Host.Prefab(Shown("Penguin", "penguin-1", 0f, 0f, 0f));
		Scale(penguin, 0.3f, 0.4f);
		penguin.AddComponent<Penguin>().penguinAnimation = new[] { Tex("penguin-1"), Tex("penguin-2"), Tex("penguin-3") };
		floe.penguin = penguin.GetComponent<Penguin>();

		// barrels float at the surface, each its own body; the cluster's mine sits between or below them
		BarrelCluster cluster = Host.Prefab(Make("BarrelCluster", 0f, -0.5f, -2f)).AddComponent<BarrelCluster>();
		// The barrel templates are not children of the cluster; each is its own template at the
		// origin, and cluster.mine is the same Mine template that obstacleList holds.
		cluster.barrelBits = new[] { Barrel("barrel-1"), Barrel("barrel-2") };
		cluster.mine = mine;

		// obstacleList holds the component on each of the four templates, not objects in play.
		spooler.obstacleList = new Obstacle[] { whaler, mine, floe, cluster };
	}

	static BarrelBit Barrel(string texture)
	{
		GameObject go = Host.Prefab(Shown("Barrel", texture, 0f, 0f, 0f));
		Box(go, 1f, 1f);
		go.AddComponent<CollisionMesh>();
		return go.AddComponent<BarrelBit>();
	}

	static void Player()
	{
		PlayerControls player = Make("Player", 0f, 0f, 0f).AddComponent<PlayerControls>();
		// Both gimbals are separate objects from Player, and the whale and wagon are their
		// children, so moving or turning a gimbal carries its body, collider and child points; the
		// Blowhole at local (0.6, 0.4) starts at world (-1.9, 0).
		player.whaleGimble = Make("WhaleGimbal", -2.5f, -0.4f, -2f).transform;
		GameObject whale = Shown("Whale", "whale", 0f, 0f, 0f, player.whaleGimble);
		whale.AddComponent<MeshFilter>();
		Box(whale, 2.4f, 0.8f, true);
		whale.AddComponent<PlayerCollider>();
		player.whale = whale.AddComponent<Whale>();
		player.plumeTarget = Make("Blowhole", 0.6f, 0.4f, 0f, whale.transform).transform;

		player.wagonGimble = Make("WagonGimbal", -5f, 0.1f, -2f).transform;
		// A 10° turn about z rotates x toward y, so the wagon, its wheels and its sprays tilt
		// counter-clockwise on screen.
		player.wagonGimble.localRotation = Quaternion.Euler(0f, 0f, 10f);
		GameObject wagon = Shown("Wagon", "wagon", 0f, 0f, 0f, player.wagonGimble);
		// The whale's and wagon's boxes are triggers, unlike the obstacle bodies.
		Box(wagon, 1.6f, 1.2f, true);
		wagon.AddComponent<PlayerCollider>().wagon = true;
		player.wagon = wagon.AddComponent<Wagon>();
		player.wagon.sprayComponents = new[] { Make("Spray", -0.6f, -0.5f, 0f, wagon.transform).AddComponent<ParticleSystem>(), Make("Spray", 0.6f, -0.5f, 0f, wagon.transform).AddComponent<ParticleSystem>() };
		foreach (float x in new[] { -0.5f, 0.5f })
		{
			GameObject wheel = Shown("Wheel", "wheel", x, -0.5f, -0.1f, wagon.transform);
			Scale(wheel, 0.4f, 0.4f);
			wheel.AddComponent<WheelSpinner>();
		}

		// The rope is not parented to either end; its anchors are the wagon and whale transforms.
		Rope rope = Shown("Rope", "rope", 0f, 0f, -2f).AddComponent<Rope>();
		rope.anchorL = wagon.transform;
		rope.anchorR = whale.transform;

		player.landSplash = Leftover("Splash", "splash");
		player.airPlume = Leftover("AirPlume", "air-plume");
		player.wagonExplosion = Leftover("WagonExplosion", "explosion");

		// The gauge sits at y = 5.5, just above the view's top edge at 5.
		AirGauge gauge = Make("AirGauge", 0f, 5.5f, -2f).AddComponent<AirGauge>();
		GameObject bubble = Host.Prefab(Shown("AirBubble", "air-bubble", 0f, 0f, 0f));
		Scale(bubble, 0.8f, 0.8f);
		gauge.bubblePrefab = bubble.AddComponent<AirGaugeBubble>();
	}

	static void Hud()
	{
		ScoreTracker tracker = Make("ScoreTracker", 0f, 0f, 0f).AddComponent<ScoreTracker>();
		tracker.scoreDisplay = Text("Score", -6f, 4.3f, -2f);
		tracker.pointCallout = Text("PointCallout", 0f, 3f, -2f).gameObject.AddComponent<PointCallout>();
		tracker.BeatMaxScore = Make("BeatMaxScore", 0f, 0f, 0f);

		// Button made the box 3 × 1.2, so after this scale it spans 1.2 × 0.96 world units.
		PauseButton pause = Button<PauseButton>("Pause", 7.2f, 4.3f, -5f, ButtonType.Pause);
		Scale(pause.gameObject, 0.4f, 0.8f);
		pause.pauseIcon = Tex("pause-icon");
		pause.playIcon = Tex("play-icon");
		// This replaces the "pause-button" texture that Button gave it, and the 0.5 alpha makes
		// Play.Show print "alpha 0.5".
		pause.renderer.material.mainTexture = pause.pauseIcon;
		pause.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	static void GameOver()
	{
		// The card starts at y = 10.5, above the view, and every part below is its child, so
		// moving the card moves them all.
		GameOverDisplay display = Shown("GameOverCard", "game-over-card", 0f, 10.5f, -5f).AddComponent<GameOverDisplay>();
		Transform card = display.transform;
		display.deathCause = Text("DeathCause", 0f, 2.5f, -0.1f, card);

		ReplayButton replay = Button<ReplayButton>("Replay", -4f, -2.5f, -0.5f, ButtonType.LoadLevel, "Gameplay", card);
		replay.penguin = Shown("ReplayPenguin", "penguin-1", -4f, -2.5f, -0.6f, card).transform;
		display.replay = replay;

		ScoreBoard board = Shown("ScoreBoard", "score-board", 12f, -2f, -1f, card).AddComponent<ScoreBoard>();
		board.scoreText = Text("BoardScore", 0f, 0.8f, -0.1f, board.transform);
		board.statsText = Text("BoardStats", 0.5f, -0.5f, -0.1f, board.transform);
		display.details = board;

		// Under the card this penguin is at world (3.5, 3.5, -8.5).
		ScorePenguin judge = Shown("ScorePenguin", "penguin-waiting", 3.5f, -7f, -3.5f, card).AddComponent<ScorePenguin>();
		// Reading the texture back from the renderer makes penguinWaiting the very object shown,
		// not a second one of the same name as Tex would make.
		Texture2D waiting = (Texture2D)judge.renderer.material.mainTexture;
		judge.penguinWaiting = waiting;
		judge.penguinHolding = Tex("penguin-holding");
		judge.leftSignDown = Shown("LeftSignDown", "sign-down", -0.4f, 0f, -0.1f, judge.transform).GetComponent<Renderer>();
		judge.rightSignDown = Shown("RightSignDown", "sign-down", 0.4f, 0f, -0.1f, judge.transform).GetComponent<Renderer>();
		// Only the down signs start visible; the up signs and the digits are disabled until
		// something turns them on.
		judge.leftSignUp = Hidden(Shown("LeftSignUp", "sign-up", -0.4f, 1f, -0.1f, judge.transform).GetComponent<Renderer>());
		judge.leftSign10Up = Hidden(Shown("LeftSign10Up", "sign-10-up", -0.4f, 1f, -0.1f, judge.transform).GetComponent<Renderer>());
		judge.rightSignUp = Hidden(Shown("RightSignUp", "sign-up", 0.4f, 1f, -0.1f, judge.transform).GetComponent<Renderer>());
		judge.leftDigit = Text("LeftDigit", -0.4f, 1f, -0.2f, judge.transform);
		judge.leftDigit10 = Text("LeftDigit10", -0.4f, 1f, -0.2f, judge.transform);
		judge.rightDigit = Text("RightDigit", 0.4f, 1f, -0.2f, judge.transform);
		// A disabled renderer makes Play.Show skip the digit even though it has a TextMesh.
		foreach (TextMesh digit in new[] { judge.leftDigit, judge.leftDigit10, judge.rightDigit }) Hidden(digit.renderer);
		display.penguin = judge;
	}

	static Renderer Hidden(Renderer r)
	{
		r.enabled = false;
		return r;
	}

	static void Ocean()
	{
		OceanSurface surface = Make("OceanSurface", 0f, 0f, 0f).AddComponent<OceanSurface>();
		GameObject wave = Host.Prefab(Shown("Wave", "wave-1", 0f, 0f, 0f));
		surface.wave = wave.AddComponent<Wave>();
		surface.wave.waves = new[] { Tex("wave-1"), Tex("wave-2"), Tex("wave-3") };
		// ocean is the surface's own transform.
		surface.ocean = surface.transform;

		GameObject waves = Shown("OceanWaves", "ocean-waves", 0f, -0.6f, -2.5f);
		// At 16 wide the band spans the whole view.
		Scale(waves, 16f, 0.6f);
		waves.AddComponent<OceanWaves>();

		OceanFloor floor = Make("OceanFloor", 0f, -4.6f, -0.5f).AddComponent<OceanFloor>();
		GameObject floorPiece = Host.Prefab(Shown("Floor", "ocean-floor", 0f, 0f, 0f));
		Scale(floorPiece, 8f, 1f);
		floor.floor = floorPiece.transform;

		OceanScenery scenery = Make("OceanScenery", 0f, 0f, 0f).AddComponent<OceanScenery>();
		GameObject fish = Host.Prefab(Shown("Fish", "fish-1", 0f, 0f, 0f));
		Scale(fish, 0.5f, 0.3f);
		scenery.fish = fish.AddComponent<Fish>();
		scenery.fish.fishAnimation = new[] { Tex("fish-1"), Tex("fish-2") };
		scenery.kelp = new[] { Kelp("kelp-1"), Kelp("kelp-2") };

		GameObject bubbles = Make("OceanBubbles", 0f, -3f, -1f);
		bubbles.AddComponent<ParticleSystem>();
		bubbles.AddComponent<OceanBubbles>();
	}

	static Scenery Kelp(string texture)
	{
		GameObject go = Host.Prefab(Shown("Kelp", texture, 0f, 0f, 0f));
		Scale(go, 0.5f, 1.5f);
		return go.AddComponent<Scenery>();
	}
}
