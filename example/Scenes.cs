// The host's part on the engine stand-in: the scenes, built in code under the numbers the game loads,
// with the objects and inspector values that the scripts expect. Art, sounds and skins are blank
// placeholders named after their slot.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code: Register gives Engine one builder per scene number, and each
/// builder, when run, makes fresh GameObjects, adds the game's components and fills their inspector
/// fields with placeholder art, sounds and skins. Scene 0 is the splash, 1 the menu, 2 the level,
/// and 3 to 7 each a single object named Scores with one score component. The level builder wires
/// objects to each other by reference, so the player, camera, wall and templates must exist before
/// the fields that point at them are set. Templates for things spawned later are made through
/// Prefab and handed to the spawner components.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// levelIndex 1 is the number the menu is registered under, and the example's run expects
		// scene 1 after the splash.
		Engine.RegisterScene(0, () => Make("Splash", Vector3.zero).AddComponent<Splash_Screen_Beh>().levelIndex = 1);
		Engine.RegisterScene(1, Menu);
		Engine.RegisterScene(2, Level);
		Engine.RegisterScene(3, () =>
		{
			Display_Score scores = Make("Scores", Vector3.zero).AddComponent<Display_Score>();
			// Five placeholder textures named guiElements[0] to guiElements[4]; scenes 3, 4 and 6
			// give their score component the same slots and skin.
			scores.guiElements = Textures("guiElements", 5);
			scores.scoreSkin = Skin("scoreSkin");
		});
		Engine.RegisterScene(4, () =>
		{
			New_Score_Input scores = Make("Scores", Vector3.zero).AddComponent<New_Score_Input>();
			scores.guiElements = Textures("guiElements", 5);
			scores.scoreSkin = Skin("scoreSkin");
		});
		Engine.RegisterScene(5, () =>
		{
			GameObject g = Make("Scores", Vector3.zero);
			g.AddComponent<AudioSource>();
			Secondary_Score_Display scores = g.AddComponent<Secondary_Score_Display>();
			scores.guiTextures = Textures("guiTextures", 5);
			scores.buttonSound = new AudioClip("buttonSound");
			scores.scoreSkin = Skin("scoreSkin");
		});
		Engine.RegisterScene(6, () =>
		{
			Display_Scores scores = Make("Scores", Vector3.zero).AddComponent<Display_Scores>();
			scores.guiElements = Textures("guiElements", 5);
			scores.scoreSkin = Skin("scoreSkin");
		});
		Engine.RegisterScene(7, () =>
		{
			GameObject g = Make("Scores", Vector3.zero);
			g.AddComponent<Text>();
			g.AddComponent<Score_Displayer>();
		});
	}

	static void Menu()
	{
		GameObject g = Make("Menu", Vector3.zero);
		g.AddComponent<AudioSource>();
		Main_Menu_Beh menu = g.AddComponent<Main_Menu_Beh>();
		// The menu takes twelve textures, guiTextures[0] to guiTextures[11].
		menu.guiTextures = Textures("guiTextures", 12);
		menu.buttonPress = new AudioClip("buttonPress");
		menu.menuSkin = Skin("menuSkin");
	}

	static void Level()
	{
		// The first platform is spawned at (5, 0) with radius 4 and the player's sphere has radius
		// 0.5, so y = 4 + 0.5 puts the player touching its top; the player is on layer 9,
		// platforms on 8.
		GameObject player = Make("Player", new Vector3(5, 4.5f, 0), "Player", 9);
		GameObject cam = Make("Main Camera", new Vector3(5, 0, -20));
		cam.AddComponent<Camera>();
		// The camera gets the player as its target and the player gets the camera through
		// cameraRef further down, so both are made first.
		cam.AddComponent<FollowCamera_beh>().target = player;

		// The player: a body that walks on the first platform, with its model, particles and icons.
		player.AddComponent<Rigidbody>();
		Sphere(player, 0.5f, false);
		GameObject model = Child(player, "Character Model");
		Animation legs = model.AddComponent<Animation>();
		// Three empty clips, so a clip exists under each of the names Idle, Walk and Launch.
		foreach (string clip in new[] { "Idle", "Walk", "Launch" })
		{
			legs.AddClip(new AnimationClip(), clip);
		}
		// Both icons start at (0, -3) with offset 1.5; only the jump icon is set to RIGHT, the
		// stick keeping the default alignment.
		GameObject stick = Make("Stick Icon", new Vector3(0, -3, 0));
		stick.AddComponent<InputGUI_align>().offset = 1.5f;
		Child(stick, "Stick Cap").AddComponent<InputGUI_cap>();
		GameObject jumpIcon = Make("Jump Icon", new Vector3(0, -3, 0));
		InputGUI_align jumpAlign = jumpIcon.AddComponent<InputGUI_align>();
		jumpAlign.alignment = InputGUI_align.Alignment.RIGHT;
		jumpAlign.offset = 1.5f;
		Player_beh body = player.AddComponent<Player_beh>();
		body.characterModel = model;
		body.cameraRef = cam;
		// Zap, stun and chunks each get their own child object, so each ParticleSystem is separate
		// and moves with the player.
		body.zapParticles = Child(player, "Zap").AddComponent<ParticleSystem>();
		body.stunParticles = Child(player, "Stun").AddComponent<ParticleSystem>();
		body.jumpIcon = jumpIcon;
		Player_Score score = player.AddComponent<Player_Score>();
		score.chunkParticles = Child(player, "Chunks").AddComponent<ParticleSystem>();
		score.scoreBg = new Texture("scoreBg");
		// Unlike the score scenes, Player_Score takes a plain GUIStyle here, not a GUISkin from
		// Skin.
		score.scoreSkin = new GUIStyle { name = "scoreSkin" };
		player.AddComponent<Lives>();

		// The start trigger around the player, the wall of oil behind it, and the waves.
		GameObject waveStart = Make("WaveStart", Vector3.zero, "WaveStart");
		// Radius 7 around the origin: the player at (5, 4.5) is √45.25 ≈ 6.73 away, so it is
		// inside the trigger from the start.
		Sphere(waveStart, 7, true);
		// The wall starts at x = -16, so its radius-11 trigger reaches x = -5; it is tagged Enemy
		// like the jellyfish.
		GameObject wall = Make("Wall of Oil", new Vector3(-16, 0, 0), "Enemy");
		Sphere(wall, 11, true);
		wall.AddComponent<BlockingWall>().player = player;
		GameObject wave = Prefab("Wave");
		wave.AddComponent<Pulse_beh>();
		HeartPulse pulse = player.AddComponent<HeartPulse>();
		pulse.wave = wave;
		pulse.bWallRef = wall;

		// Platforms ahead of the player, with algae and enemies on them.
		GameObject bit = Bit(Prefab("Energy Bit"));
		GameObject fat = Prefab("Algae", "Energy");
		Sphere(fat, 0.3f, true);
		fat.AddComponent<Fat_beh>().singleBitObject = bit;
		AnimationClip fade = new AnimationClip();
		// The fade clip calls DestroySelf at 0.5 s; the level tests expect a touched alga's
		// Fat_beh gone 0.5 s after contact.
		fade.AddEvent(new AnimationEvent { time = 0.5f, functionName = "DestroySelf" });
		fat.AddComponent<Animation>().AddClip(fade, "FatFade");
		GameObject enemy = Prefab("Enemy", "Enemy");
		Sphere(enemy, 0.5f, true);
		enemy.AddComponent<GroundedEnemy>();
		GameObject platform = Prefab("Platform", "Untagged", 8);
		// Platforms use a solid sphere, while algae, enemies and bits use triggers.
		Sphere(platform, 4, false);
		SpawnFat spawnFat = platform.AddComponent<SpawnFat>();
		spawnFat.fatObject = fat;
		spawnFat.enemyObject = enemy;
		// With the camera moved to x = 100, the tests expect no platform left below x = 60, 40
		// behind it.
		platform.AddComponent<SelfDelete>().deleteDistance = 40;
		// The spawner starts at the player's position and Follow copies only x, so its y stays
		// 4.5.
		GameObject spawner = Make("Platform Spawner", player.transform.position);
		Platforms platforms = spawner.AddComponent<Platforms>();
		platforms.platform = new[] { platform };
		platforms.enemy = new[] { enemy };
		platforms.startTrigger = waveStart;
		Follow(spawner, player);

		// Near the start: energy bits and a jellyfish.
		for (int i = 0; i < 3; i++)
		{
			// Three loose bits at x = 2, 4 and 6 on y = 8, built by Bit like the template.
			Bit(Make("Energy Bit", new Vector3(2 + 2 * i, 8, 0)));
		}
		GameObject jellyfish = Make("Jellyfish", new Vector3(-3, 9, 0), "Enemy");
		Sphere(jellyfish, 0.5f, true);
		jellyfish.AddComponent<Jellyfish>();

		// The background.
		GameObject platelets = Make("Platelets", new Vector3(5, 0, 0));
		platelets.AddComponent<Platelets>().platform = new[] { Prefab("Platelet") };
		// Platelets and the ground spawner follow the camera's x rather than the player's.
		Follow(platelets, cam);
		GameObject block = Prefab("Block");
		block.AddComponent<BlockDelete>();
		GameObject ground = Make("Ground Spawner", new Vector3(5, 0, 0));
		ground.AddComponent<SpawnTopBot>().block = new[] { block };
		Follow(ground, cam);
		GameObject backdrop = Make("Backdrop", new Vector3(0, 0, 30));
		backdrop.AddComponent<Renderer>();
		// The backdrop sits 30 back on z; after 1.3 s the tests expect its texture offset at 0.02
		// × 1.3 = 0.026.
		backdrop.AddComponent<TextureMove>().moveVector = new Vector2(0.02f, 0);
		Make("Bubbles", new Vector3(0, -10, 5)).AddComponent<ConstantMove>().moveVector = new Vector3(0, 0.5f, 0);

		GameObject hud = Make("HUD", Vector3.zero);
		hud.AddComponent<Difficulty_Timer>();
		GUIStuff stuff = hud.AddComponent<GUIStuff>();
		stuff.EnergyBg = Textures("EnergyBg", 1);
		stuff.style = new GUIStyle { name = "style" };
		stuff.style2 = new GUIStyle { name = "style2" };
	}

	static GameObject Make(string name, Vector3 position, string tag = "Untagged", int layer = 0)
	{
		// Tag and layer default to Untagged and 0; with no parent, setting position sets the local
		// position too.
		GameObject g = new GameObject(name) { tag = tag, layer = layer };
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// Builds the object at the origin and returns whatever Engine.Prefab gives back for it.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged", int layer = 0) => Engine.Prefab(Make(name, Vector3.zero, tag, layer));

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		// The child keeps its zero local position, so it sits where its parent is.
		g.transform.parent = parent.transform;
		return g;
	}

	static void Sphere(GameObject g, float radius, bool trigger)
	{
		SphereCollider sphere = g.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
	}

	static GameObject Bit(GameObject g)
	{
		// Any tag already given is replaced, so the template made as Untagged ends up tagged
		// Energy.
		g.tag = "Energy";
		g.AddComponent<Rigidbody>();
		Sphere(g, 0.2f, true);
		g.AddComponent<SingleBit_beh>();
		return g;
	}

	static void Follow(GameObject g, GameObject target)
	{
		FollowPosition follow = g.AddComponent<FollowPosition>();
		follow.targetObject = target;
		follow.followX = true;
	}

	static Texture[] Textures(string slot, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
		{
			// Each texture is named slot plus its index in brackets; a count of 0 gives an empty
			// array.
			textures[i] = new Texture(slot + "[" + i + "]");
		}
		return textures;
	}

	static GUISkin Skin(string slot)
	{
		GUISkin skin = new GUISkin { name = slot };
		// Every skin gets the same five custom styles in this fixed order; only the skin's own
		// name differs.
		skin.customStyles = System.Array.ConvertAll(new[] { "InstrucStyle", "ScoreBgBox", "ResetStyle", "ScoreTextLabel", "CreditsStyle" }, s => new GUIStyle { name = s });
		return skin;
	}
}
