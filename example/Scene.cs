// The host's scene 0: what the Unity scene would hold and what the Inspector would set, built in code, with blank placeholders for art and sound.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene {

	public static void Start() {
		// The loader hook is set before LoadScene so that loading scene 0 runs Load, which builds
		// the same objects whatever index it is given.
		SceneManager.loader = Load;
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Every object built here comes from this method. The tag defaults to "Untagged", and a
	/// parent, when given, is set after the position.
	/// </summary>
	static GameObject Go(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component, new() {
		return Go(name, x, y, parent).AddComponent<T>();
	}

	/// <summary>
	/// Clip names count from 1: Clips("walk", 2, 0.3f) gives walk1 and walk2, each 0.3 s long.
	/// </summary>
	static AudioClip[] Clips(string name, int count, float length = 1) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip(name + (i + 1), length);
		return clips;
	}

	static AudioSource Source(GameObject g, AudioClip clip) {
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	/// <summary>
	/// Players stand at y -3.5 with the tag "Player". The clipless source added first is not kept
	/// by the script, so jumpSource and actionSource are the object's second and third sources. The
	/// pickup child carries its own source and a trigger collider.
	/// </summary>
	static T Player<T>(string name, float x, Image starImg) where T : Player, new() {
		GameObject g = Go(name, x, -3.5f, null, "Player");
		g.AddComponent<Animator>();
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Collider2D>();
		g.AddComponent<SpriteRenderer>();
		T player = g.AddComponent<T>();
		Source(g, null);
		player.jumpSource = Source(g, new AudioClip("jump", 0.5f));
		player.actionSource = Source(g, null);
		player.walkSounds = Clips("walk", 2, 0.3f);
		player.starImg = starImg;
		GameObject pickup = Go("pickup", x, -3.5f, g);
		pickup.AddComponent<Pickup>();
		Source(pickup, new AudioClip("pickup", 0.5f));
		pickup.AddComponent<Collider2D>().isTrigger = true;
		return player;
	}

	public static void Load(int index) {
		GameObject gm = Go("GameManager");
		GameManager gameManager = gm.AddComponent<GameManager>();
		MenuManager menu = gm.AddComponent<MenuManager>();
		AudioManager audio = gm.AddComponent<AudioManager>();
		menu.musicSource = Source(gm, new AudioClip("intro", 10));
		audio.themeSong = new AudioClip("theme", 60);
		audio.winSounds = Clips("win", 2, 3);

		menu.overlayImg = Add<Image>("Overlay");
		menu.mainMenu = Add<CanvasGroup>("MainMenu");
		menu.gameUI = Add<CanvasGroup>("GameUI");
		menu.restartMenu = Add<CanvasGroup>("RestartMenu");
		menu.winnerText = Add<Text>("WinnerText");
		// The winner objects go into the array in the order Draw, Winner1, Winner2.
		menu.winners = new[] { Go("Draw"), Go("Winner1"), Go("Winner2") };
		gameManager.pl1Text = Add<Text>("Pl1Text");
		gameManager.pl2Text = Add<Text>("Pl2Text");
		// The three debug texts are only created, and no field here refers to them.
		for (int i = 1; i <= 3; i++)
			Add<Text>("debugText" + i);
		GameObject lights = Go("Lights");
		// Starlight's light group is its own object, which then receives six Light children that
		// start with alpha 0.
		lights.AddComponent<Starlight>().lightGroupParent = lights.transform;
		for (int i = 1; i <= 6; i++)
			Add<CanvasGroup>("Light" + i, 0, 0, lights).alpha = 0;

		CameraManager cam = Add<CameraManager>("Main Camera");

		Mushroomer mushroomer = Player<Mushroomer>("Player1", -2.5f, Add<Image>("StarImg1"));
		mushroomer.mushroomOffset = new Vector3(0.8f, 0, 0);
		// 1 << 8 is 256, the bit for layer 8, which is the layer both walls are given below.
		mushroomer.lm = new LayerMask { value = 1 << 8 };
		mushroomer.vomitSounds = Clips("vomit", 3);
		mushroomer.fartSounds = Clips("fart", 4);
		Tuba tuba = Player<Tuba>("Player2", 2.5f, Add<Image>("StarImg2"));
		tuba.tubaSounds = Clips("tuba", 2);
		// The dash particle and the TubaRange trigger are children of Player2, at its x of 2.5.
		tuba.dashParticle = Add<ParticleSystem>("DashParticle", 2.5f, -3.5f, tuba.gameObject);
		Add<Collider2D>("TubaRange", 2.5f, -3.5f, tuba.gameObject).isTrigger = true;
		gameManager.player1 = mushroomer;
		gameManager.player2 = tuba;
		// Walls stand at x -5.5 and 5.5, each named by the sign of its x, with colliders 1 wide
		// and 20 tall.
		foreach (float x in new[] { -5.5f, 5.5f }) {
			GameObject wall = Go(x < 0 ? "WallLeft" : "WallRight", x, 0);
			wall.layer = 8;
			wall.AddComponent<Collider2D>().size = new Vector2(1, 20);
		}

		GameObject mushroom = Go("Mushroom");
		mushroom.AddComponent<Mushroom>();
		Source(mushroom, new AudioClip("poison", 1));
		mushroom.AddComponent<Collider2D>().isTrigger = true;
		mushroom.AddComponent<SpriteRenderer>();
		// The Mushroom object is the template the mushroomer is given, and it is also one of the
		// prefabs registered below.
		mushroomer.mushroomPrefab = mushroom;

		GameObject rock = Go("Rock", 0, 0, null, "Rock");
		Rock rockScript = rock.AddComponent<Rock>();
		Source(rock, new AudioClip("rockHit", 1));
		rock.AddComponent<Rigidbody2D>();
		rock.AddComponent<Collider2D>();
		rock.AddComponent<SpriteRenderer>();
		rockScript.explodeP = Add<ParticleSystem>("explodeP", 0, 0, rock);
		rockScript.trailP = Add<ParticleSystem>("trailP", 0, 0, rock);

		GameObject row = Go("Row", 0, 0, null, "Ground");
		row.AddComponent<Row>();
		row.AddComponent<Collider2D>();

		GameObject bossGo = Go("Boss", 0, 6);
		Boss boss = bossGo.AddComponent<Boss>();
		GroundShaker shaker = bossGo.AddComponent<GroundShaker>();
		bossGo.AddComponent<Animator>();
		bossGo.AddComponent<Rigidbody2D>().isKinematic = true;
		Source(bossGo, null);
		bossGo.AddComponent<Collider2D>();
		boss.dropDown = new AudioClip("dropDown", 1);
		boss.groundImpact = new AudioClip("groundImpact", 1);
		boss.groundWaves = Clips("groundWave", 2);
		boss.rockPrefab = rock;
		boss.cam = cam;
		boss.tubaParticle = Add<ParticleSystem>("TubaParticle");
		shaker.rowPrefab = row;
		shaker.groundParent = Go("Ground").transform;
		// Rows go at y -4.5, one unit below the players' y of -3.5.
		shaker.rowY = -4.5f;
		shaker.makeRows = true;
		shaker.groundStateInfo = new[] { new StateInfo(), new StateInfo(), new StateInfo() };
		Add<ParticleSystem>("FistParticle1", -1, -4);
		Add<ParticleSystem>("FistParticle2", 1, -4);

		GameObject stars = Go("Stars");
		// Star i stands at x = i - 5, so the nine stars run from -4 to 4 at y 6. Each has a
		// disabled collider, a kinematic body and a Particle child.
		for (int i = 1; i <= 9; i++) {
			GameObject star = Go("Star" + i, i - 5, 6, stars, "Star");
			star.AddComponent<Animator>();
			star.AddComponent<Star>().starSound = Clips("star", 2);
			star.AddComponent<AudioSource>();
			star.AddComponent<Collider2D>().enabled = false;
			star.AddComponent<Rigidbody2D>().isKinematic = true;
			star.AddComponent<SpriteRenderer>();
			Add<ParticleSystem>("Particle", i - 5, 6, star);
		}
		gameManager.starsPrefab = stars;
		// starsParent is an Instantiate copy of the star group, made before the group and the
		// other templates are passed to Engine.Prefab.
		gameManager.starsParent = Object.Instantiate(stars);
		foreach (GameObject prefab in new[] { stars, rock, row, mushroom })
			Engine.Prefab(prefab);

		FistEffects fist = Add<FistEffects>("Fist");
		fist.waveDelay = 0.3f;
		fist.canReFistTime = 1;
		for (int i = 1; i <= 3; i++)
			Add<Animator>("Animator" + i);
		GameObject jumper = Go("Jumper");
		jumper.AddComponent<Rigidbody2D>();
		jumper.AddComponent<JumpTest>().jumpWaitTime = 0.2f;
		Add<ParticleSystem>("JumpParticle1");
		Add<ParticleSystem>("JumpParticle2");
		PlatformMaster platforms = Add<PlatformMaster>("Platforms");
		platforms.leftPlatform = Go("PlatformLeft", -3, -1);
		platforms.rightPlatform = Go("PlatformRight", 3, -1);
		// platforms lists the same two objects as leftPlatform and rightPlatform, and each side
		// gets two candidate positions.
		platforms.platforms = new[] { platforms.leftPlatform, platforms.rightPlatform };
		platforms.possibleLeftPositions = new[] { new Vector3(-3, -1.5f, 0), new Vector3(-3.5f, 0.5f, 0) };
		platforms.possibleRightPositions = new[] { new Vector3(3, -1.5f, 0), new Vector3(3.5f, 0.5f, 0) };
	}
}
