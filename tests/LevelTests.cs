/*
 * Checks the level scene that Scenes builds: each test loads scene 2 through Engine, runs frames
 * with set axes, touches or moved objects, then reads component fields, PlayerPrefs, the objects
 * in the scene and what the GUI drew. Level saves the difficulty before loading, since the level
 * reads it when it spawns. Hit makes exactly one contact by placing an enemy on the player for one
 * frame and moving it far away the next. Distances are measured in x and y from the first
 * platform's centre, ignoring depth.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	// The first platform: the start trigger's place and 5 on, radius 4, with the player on top.
	static readonly Vector3 FirstPlatform = new Vector3(5, 0, 0);

	static Player_beh Player => Find<Player_beh>();

	/// <summary>
	/// The Vector2 cast drops z; e.g. the player at (5, 4.5, 0) gives 4.5, and an alga set back in
	/// depth counts only its x-y distance.
	/// </summary>
	static float FromFirstPlatform(GameObject g) => ((Vector2)(g.transform.position - FirstPlatform)).magnitude;

	static void Level(int difficulty = 0)
	{
		PlayerPrefs.SetInt("rrDifficultyIncrease", difficulty);
		Engine.Start(2);
		// The first 0.3 s pass before a test starts, so later timings count from 0.3 s, such as
		// 1.3 s in the movers test.
		Engine.Run(0.3f);
	}

	/// <summary>Puts the enemy on the player for a frame, then takes it away for another.</summary>
	static void Hit(GameObject enemy)
	{
		enemy.transform.position = Player.transform.position;
		Engine.Frame();
		enemy.transform.position = new Vector3(-50, 50, 0);
		Engine.Frame();
	}

	static void RunUntil(System.Func<bool> done, float seconds)
	{
		// Stops once done holds or after seconds / Engine.step frames, whichever comes first, so
		// callers assert the state afterwards.
		for (int i = 0; i < seconds / Engine.step && !done(); i++)
		{
			Engine.Frame();
		}
	}

	[Fact]
	public void PlayerLandsWalksAlongTheSurfaceJumpsOffSteersAndLandsAgain()
	{
		Level();
		Assert.Equal(PlayerState.GROUNDED, Player.currentState);
		Assert.Equal(LegState.IDLE, Player.currentLegState);
		Engine.Axis("Horizontal", 1);
		Engine.Run(0.3f);
		Assert.Equal(LegState.WALK, Player.currentLegState);
		Assert.True(Player.transform.position.x > 7);
		// Standing on the radius-4 platform puts the player about 4.35 from its centre, checked to
		// one decimal.
		Assert.Equal(4.35f, FromFirstPlatform(Player.gameObject), 1);
		Engine.Axis("Horizontal", 0);
		// x = 1500 is on the right half, where a held touch jumps; the left-half touch at x = 300
		// further down does not.
		Engine.Touch(0, new Vector2(1500, 500));
		Engine.Run(0.5f);
		Engine.Lift(0);
		Assert.Equal(PlayerState.AIRBORNE, Player.currentState);
		Assert.Equal(LegState.JUMP, Player.currentLegState);
		Assert.True(FromFirstPlatform(Player.gameObject) > 8);
		// Steering toward the platform centre through both axes brings the player down onto it
		// within 5 s.
		Vector3 back = (FirstPlatform - Player.transform.position).normalized;
		Engine.Axis("Horizontal", back.x);
		Engine.Axis("Vertical", back.y);
		RunUntil(() => Player.currentState == PlayerState.GROUNDED, 5);
		Assert.Equal(PlayerState.GROUNDED, Player.currentState);
		Assert.Equal(4.35f, FromFirstPlatform(Player.gameObject), 0);
	}

	[Fact]
	public void PlayerFallsWithNoGroundJumpsOnlyOnTheRightHalfIsStunnedASecondAndTakesNoInputDead()
	{
		Level();
		Collider ground = Named("Platform(Clone)")[0].GetComponent<Collider>();
		// Turning off the platform's collider for one frame makes the player airborne; turned back
		// on, it lands within 0.1 s.
		ground.enabled = false;
		Engine.Frame();
		Assert.Equal(PlayerState.AIRBORNE, Player.currentState);
		ground.enabled = true;
		Engine.Run(0.1f);
		Assert.Equal(PlayerState.GROUNDED, Player.currentState);
		Engine.Touch(0, new Vector2(300, 500));
		Engine.Run(0.1f);
		Assert.Equal(PlayerState.GROUNDED, Player.currentState);
		Engine.Lift(0);
		Hit(Named("Jellyfish")[0]);
		Assert.Equal(PlayerState.VULNERABLE, Player.currentState);
		Assert.True(Player.stunParticles.enableEmission);
		// The stun lasts about a second: still VULNERABLE 0.9 s after the hit, over within the
		// next 0.2 s.
		Engine.Run(0.9f);
		Assert.Equal(PlayerState.VULNERABLE, Player.currentState);
		RunUntil(() => Player.currentState != PlayerState.VULNERABLE, 0.2f);
		Assert.Equal(PlayerState.AIRBORNE, Player.currentState);
		Assert.False(Player.stunParticles.enableEmission);
		Engine.Run(0.1f);
		Engine.Touch(0, new Vector2(1500, 500));
		Engine.Frame();
		Assert.Equal(PlayerState.AIRBORNE, Player.currentState);
		Engine.Lift(0);
		Player.ChangeState(PlayerState.DEAD);
		// Once DEAD, a held axis leaves the body's velocity exactly as it was.
		Vector3 velocity = Player.GetComponent<Rigidbody>().velocity;
		Engine.Axis("Horizontal", 1);
		Engine.Run(0.5f);
		Assert.Equal(velocity, Player.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void TouchHalvesAreApartAndTheStickIsCappedAtOneAndZeroWithNoFinger()
	{
		Level();
		Engine.Touch(0, new Vector2(300, 300));
		Engine.Touch(1, new Vector2(1500, 300));
		Engine.Frame();
		// Moving finger 0 by 162 px in y gives a stick y of 0.5, so full tilt is 324 px; the later
		// 600 px move is capped at magnitude 1.
		Engine.Touch(0, new Vector2(300, 462));
		Engine.Touch(1, new Vector2(1800, 300));
		Assert.True(TouchInput.IsTouching("Left") && TouchInput.IsTouching("Right"));
		Assert.Equal(0.5f, TouchInput.GetStick("Left").y, 3);
		Assert.Equal(0, TouchInput.GetStick("Left").x, 3);
		Engine.Touch(0, new Vector2(900, 300));
		Assert.Equal(1, TouchInput.GetStick("Left").magnitude, 3);
		Engine.Lift(0);
		Assert.Equal(0, TouchInput.GetStick("Left").magnitude);
		Assert.False(TouchInput.IsTouching("Left"));
		Assert.True(TouchInput.IsTouching("Right"));
	}

	[Fact]
	public void HitsCostLivesStunningThenKillingAndDeathEndsTheGame()
	{
		Level();
		GameObject jellyfish = Named("Jellyfish")[0];
		Lives lives = Find<Lives>();
		// Lives start at 3: the first hit leaves 2, the second 1, each with a stun; the 1.1 s wait
		// lets each stun end first.
		for (int left = 2; left > 0; left--)
		{
			Hit(jellyfish);
			Assert.Equal(left, lives.lives);
			Assert.Equal(PlayerState.VULNERABLE, Player.currentState);
			Engine.Run(1.1f);
		}
		// The third hit kills, and about 2 s after death scene 4 is loaded.
		Hit(jellyfish);
		Assert.Equal(PlayerState.DEAD, Player.currentState);
		Assert.False(lives.GetHealthStatus());
		Engine.Run(2.1f);
		Assert.Equal(4, Engine.loadedLevel);
	}

	[Fact]
	public void NoHitCountsWhileStunnedOrDead()
	{
		Level();
		GameObject jellyfish = Named("Jellyfish")[0];
		Lives lives = Find<Lives>();
		Hit(jellyfish);
		// The second hit lands during the first stun and costs no life.
		Hit(jellyfish);
		Assert.Equal(2, lives.lives);
		Player.ChangeState(PlayerState.DEAD);
		Hit(jellyfish);
		Assert.Equal(2, lives.lives);
	}

	[Fact]
	public void AlgaePickupsScoreFiveShowInTheHudSetTheDifficultyAndGameOverSavesAndLoadsScene4()
	{
		Level();
		Player_Score score = Find<Player_Score>();
		Engine.Run(2.5f);
		// Assumes three chunk particles per pickup, each worth 5; e.g. 12 particles mean 4 pickups
		// and a shown score of 20.
		int picked = score.chunkParticles.particleCount / 3;
		Assert.True(picked > 0);
		Assert.True(Shown((picked * 5).ToString()));
		// 995 plus one pickup of 5 makes 1000, and the asserts expect that to save difficulty 1.
		Set(score, "crntScore", 995);
		// An alga on the first platform's lower side whose collider is still on, so it has not
		// been picked yet.
		GameObject algae = Named("Algae(Clone)").First(a => a.GetComponent<Collider>().enabled && FromFirstPlatform(a) < 5 && a.transform.position.y < -2);
		Hit(algae);
		Assert.True(Shown("1000"));
		Assert.Equal(1, PlayerPrefs.GetInt("rrDifficultyIncrease"));
		Player.ChangeState(PlayerState.DEAD);
		// After death the score is saved by 1.9 s while scene 2 is still loaded; scene 4 follows
		// by 2.1 s.
		Engine.Run(1.9f);
		Assert.Equal(1000, PlayerPrefs.GetInt("rrHsCurrentScore"));
		Assert.Equal(2, Engine.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(4, Engine.loadedLevel);
	}

	[Fact]
	public void GameIdsIncrementAndGameOverIgnoresPickupsAndClearsTheDifficulty()
	{
		PlayerPrefs.SetInt("rrHsCurrentGameID", 41);
		Level(3);
		Assert.Equal(42, PlayerPrefs.GetInt("rrHsCurrentGameID"));
		Player_Score score = Find<Player_Score>();
		Player.ChangeState(PlayerState.DEAD);
		int emitted = score.chunkParticles.particleCount;
		// After death a pickup emits no chunks, and the difficulty key has been deleted.
		Hit(Named("Algae(Clone)").First(a => a.GetComponent<Collider>().enabled && a.transform.position.y < -2));
		Assert.Equal(emitted, score.chunkParticles.particleCount);
		Assert.False(PlayerPrefs.HasKey("rrDifficultyIncrease"));
	}

	[Fact]
	public void DifficultyStepsUpEveryTwelveSeconds()
	{
		Level();
		// Without Player_Score only the timer raises difficulty: at 0.3 + 11.6 = 11.9 s it is
		// still 0, at 12.1 s it is 1.
		Object.Destroy(Find<Player_Score>());
		Engine.Run(11.6f);
		Assert.Equal(0, PlayerPrefs.GetInt("rrDifficultyIncrease"));
		Engine.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("rrDifficultyIncrease"));
	}

	[Fact]
	public void PlatformsChainAheadFromTheStartTriggerDriftingTowardZeroScaledAndTurnedWithEnemies()
	{
		Level();
		GameObject[] platforms = Named("Platform(Clone)");
		Assert.Equal(FirstPlatform, platforms[0].transform.position);
		Assert.True(platforms.Last().transform.position.x >= Named("Platform Spawner")[0].transform.position.x + 75);
		for (int i = 1; i < platforms.Length; i++)
		{
			Vector3 last = platforms[i - 1].transform.position, next = platforms[i].transform.position;
			Assert.InRange(next.x - last.x, 14, 21);
			// y moves toward zero by at most 5: from y = 3 the next platform lies between -2 and
			// 3, from y = -3 between -3 and 2.
			Assert.InRange(last.y >= 0 ? last.y - next.y : next.y - last.y, 0, 5);
			Assert.InRange(platforms[i].transform.localScale.x, 0.8f, 1);
			Assert.Equal(platforms[i].transform.localScale.x, platforms[i].transform.localScale.y);
		}
		Assert.Contains(platforms, p => p.transform.eulerAngles.z > 1);
		Platforms spawner = Find<Platforms>();
		// A bare platform template and a target at x = 3000 drag the spawner far ahead; enemies
		// must still come from its enemy array.
		spawner.platform = new[] { Engine.Prefab(new GameObject("Bare")) };
		spawner.GetComponent<FollowPosition>().targetObject = new GameObject("Far");
		Named("Far")[0].transform.position = new Vector3(3000, 0, 0);
		Engine.Run(2);
		Assert.NotEmpty(Named("Enemy(Clone)"));
	}

	[Fact]
	public void BackgroundPlateletsAndGroundBlocksChainEndlesslyAhead()
	{
		Level();
		GameObject cam = Named("Main Camera")[0];
		Assert.True(Named("Platelet(Clone)").Last().transform.position.x >= cam.transform.position.x + 50);
		GameObject[] blocks = Named("Block(Clone)");
		Assert.Equal(17.929f, blocks[1].transform.position.x - blocks[0].transform.position.x, 3);
		Assert.True(blocks.Last().transform.position.x >= cam.transform.position.x + 25);
		Find<FollowCamera_beh>().enabled = false;
		// With the camera at x = 300, platelets must reach x ≥ 350 and blocks x ≥ 325, 50 and 25
		// ahead as at the start.
		cam.transform.position = new Vector3(300, 0, -20);
		Engine.Run(1);
		Assert.True(Named("Platelet(Clone)").Last().transform.position.x >= 350);
		Assert.InRange(Named("Platelet(Clone)").Last().transform.position.z, 8, 20);
		Assert.True(Named("Block(Clone)").Last().transform.position.x >= 325);
	}

	[Fact]
	public void SpawnFatScattersAlgaeOnThePlatformSurfaceAndEnemiesByTheSavedDifficulty()
	{
		Level(6);
		// Difficulty 6: at least 30 algae 3.99 to 4.71 from the centre, on the radius-4 surface; 4
		// to 6 enemies, no two closer than 2; difficulty 0 gives none.
		GameObject[] algae = Named("Algae(Clone)").Where(a => FromFirstPlatform(a) < 6).ToArray();
		Assert.True(algae.Length >= 30);
		Assert.All(algae, a => Assert.InRange(FromFirstPlatform(a), 3.99f, 4.71f));
		GameObject[] enemies = Named("Enemy(Clone)").Where(e => FromFirstPlatform(e) < 6).ToArray();
		Assert.InRange(enemies.Length, 4, 6);
		Assert.All(enemies, e => Assert.DoesNotContain(enemies, o => o != e && (o.transform.position - e.transform.position).magnitude < 2));
		Level(0);
		Assert.DoesNotContain(Named("Enemy(Clone)"), e => FromFirstPlatform(e) < 6);
	}

	[Fact]
	public void AlgaeAreSpunMirroredAndSetInDepthAndFadeWhenTouched()
	{
		Level();
		GameObject[] algae = Named("Algae(Clone)");
		// A negative x scale mirrors an alga; both ways must occur, depths stay within ±0.5, and
		// more than 10 whole-degree turns are seen.
		Assert.Contains(algae, a => a.transform.localScale.x < 0);
		Assert.Contains(algae, a => a.transform.localScale.x > 0);
		Assert.All(algae, a => Assert.InRange(a.transform.position.z, -0.5f, 0.5f));
		Assert.True(algae.Select(a => (int)a.transform.eulerAngles.z).Distinct().Count() > 10);
		GameObject touched = algae.First(a => a.GetComponent<Collider>().enabled && a.transform.position.y < -2);
		Hit(touched);
		// The touched alga's collider turns off at once; Fat_beh stays until the FatFade event at
		// 0.5 s.
		Assert.False(touched.GetComponent<Collider>().enabled);
		Assert.NotNull(touched.GetComponent<Fat_beh>());
		Engine.Run(0.5f);
		Assert.Null(touched.GetComponent<Fat_beh>());
	}

	[Fact]
	public void EnergyBitHomesInIsNotPickedUpInItsFirstHalfSecondAndGoesOnContact()
	{
		// Without Level's 0.3 s, the bit placed on the player is still there at 0.44 s and gone by
		// 0.54 s, while bit 2 has moved closer.
		Engine.Start(2);
		GameObject[] bits = Named("Energy Bit");
		bits[0].transform.position = Player.transform.position;
		float far = (bits[2].transform.position - Player.transform.position).magnitude;
		Engine.Run(0.44f);
		Assert.Contains(bits[0], Engine.Scene());
		Assert.True((bits[2].transform.position - Player.transform.position).magnitude < far);
		Engine.Run(0.1f);
		Assert.DoesNotContain(bits[0], Engine.Scene());
	}

	[Fact]
	public void GroundedEnemyRollsAlongThePlatformSurface()
	{
		Level(6);
		GameObject enemy = Named("Enemy(Clone)").First(e => FromFirstPlatform(e) < 6);
		Vector3 start = enemy.transform.position - FirstPlatform;
		float turned = enemy.transform.eulerAngles.z;
		Engine.Run(1);
		Vector3 now = enemy.transform.position - FirstPlatform;
		// The enemy keeps 4.6 from the centre; a dot product below 0.94 means it moved round by
		// more than about 20 degrees, and it turned as it rolled.
		Assert.Equal(4.6f, FromFirstPlatform(enemy), 1);
		Assert.True(Vector3.Dot(start.normalized, now.normalized) < 0.94f);
		Assert.NotEqual(turned, enemy.transform.eulerAngles.z);
	}

	[Fact]
	public void WaveStartSetsTheWallGoingAndWavesSpawnAheadSlideLeftAndVanish()
	{
		Level();
		GameObject wall = Named("Wall of Oil")[0];
		float x = wall.transform.position.x;
		Engine.Run(1);
		// The wall moves 2 per second at first; a wave appears 40 ahead of the player, slides left
		// 15 per second and is gone within 5.4 s.
		Assert.Equal(x + 2, wall.transform.position.x, 1);
		RunUntil(() => Named("Wave(Clone)").Length > 0, 14);
		GameObject wave = Named("Wave(Clone)")[0];
		Assert.Equal(Player.transform.position.x + 40, wave.transform.position.x, 0);
		x = wave.transform.position.x;
		Engine.Run(1);
		Assert.Equal(x - 15, wave.transform.position.x, 1);
		Engine.Run(4.4f);
		Assert.DoesNotContain(wave, Engine.Scene());
	}

	[Fact]
	public void WaveStartFiresOnceWavesRepeatAndTheWallRampsAndStaysWithin21()
	{
		Level();
		Assert.False(Named("WaveStart")[0].GetComponent<Collider>().enabled);
		int waves = 0;
		float first = 0, second = 0;
		for (float t = 0.3f; t < 28.5f; t += Engine.step)
		{
			int before = Named("Wave(Clone)").Length;
			Engine.Frame();
			if (Named("Wave(Clone)").Length > before && ++waves == 1)
			{
				first = t;
			}
			else if (Named("Wave(Clone)").Length > before && waves == 2)
			{
				second = t;
			}
		}
		Assert.InRange(first, 9.9f, 14.1f);
		Assert.InRange(second - first, 9.9f, 14.1f);
		BlockingWall wall = Find<BlockingWall>();
		// With activeTimer at 200 the wall moves 9 per second; with the player at x = 500 it is
		// placed at 479, 21 behind, in one frame.
		Set(wall, "activeTimer", 200f);
		float x = wall.transform.position.x;
		Engine.Run(1);
		Assert.Equal(x + 9, wall.transform.position.x, 1);
		wall.player = new GameObject("Far");
		wall.player.transform.position = new Vector3(500, 0, 0);
		Engine.Frame();
		Assert.Equal(479, wall.transform.position.x, 3);
	}

	[Fact]
	public void CameraFollowsThePlayerWithEasingZoomedOrNot()
	{
		Level();
		GameObject cam = Named("Main Camera")[0];
		Engine.Axis("Horizontal", 1);
		Engine.Run(1);
		// After 1 s of walking the camera trails by 1 to 5; zoomed, it goes to z = -8, field of
		// view 90 and the player's y, and trails less.
		float lag = Player.transform.position.x - cam.transform.position.x;
		Assert.InRange(lag, 1, 5);
		Find<FollowCamera_beh>().SetZoom(true);
		Engine.Run(1);
		Assert.Equal(-8, cam.transform.position.z, 0);
		Assert.Equal(90, cam.GetComponent<Camera>().fieldOfView, 0);
		Assert.Equal(Player.transform.position.y, cam.transform.position.y, 0);
		Assert.True(Player.transform.position.x - cam.transform.position.x < lag);
	}

	[Fact]
	public void ObjectsFarBehindTheCameraAreRemovedAndACoxaCoreEventRemovesItsParent()
	{
		Level();
		Find<FollowCamera_beh>().enabled = false;
		Named("Main Camera")[0].transform.position = new Vector3(100, 0, -20);
		Engine.Run(0.1f);
		// With the camera at x = 100, blocks below 55 and platforms below 60 are gone, 45 and 40
		// behind it.
		Assert.All(Named("Block(Clone)"), b => Assert.True(b.transform.position.x >= 55));
		Assert.All(Named("Platform(Clone)"), p => Assert.True(p.transform.position.x >= 60));
		GameObject leg = new GameObject("Leg");
		GameObject core = new GameObject("Core");
		core.transform.parent = leg.transform;
		core.AddComponent<CoxaCore>();
		AnimationClip clip = new AnimationClip();
		// The DestroyParent event at 0.1 s removes Leg, and Core goes with its parent.
		clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "DestroyParent" });
		Animation animation = core.AddComponent<Animation>();
		animation.AddClip(clip, "Break");
		animation.Play("Break");
		Engine.Run(0.2f);
		Assert.Empty(Named("Leg"));
		Assert.Empty(Named("Core"));
	}

	[Fact]
	public void PlatformsStayWhileThePlayerIsNotHealthy()
	{
		Level();
		// With lives at 0, platforms behind the camera at x = 100 are kept.
		Find<Lives>().lives = 0;
		Engine.Frame();
		Find<FollowCamera_beh>().enabled = false;
		Named("Main Camera")[0].transform.position = new Vector3(100, 0, -20);
		Engine.Run(0.1f);
		Assert.Contains(Named("Platform(Clone)"), p => p.transform.position.x < 60);
	}

	[Fact]
	public void MoversCopyATargetAxisMoveAtConstantSpeedAndScrollATexture()
	{
		Level();
		Engine.Axis("Horizontal", 1);
		Engine.Run(1);
		Vector3 spawner = Named("Platform Spawner")[0].transform.position;
		// The spawner copies the player's x only and keeps y = 4.5; the 1.3 s so far (0.3 in Level
		// plus 1) gives bubbles at -10 + 0.65 and a texture offset of 0.026.
		Assert.Equal(Player.transform.position.x, spawner.x, 1);
		Assert.Equal(4.5f, spawner.y);
		Assert.Equal(-10 + 0.5f * 1.3f, Named("Bubbles")[0].transform.position.y, 3);
		Assert.Equal(0.02f * 1.3f, Find<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void HudShowsTheEnergyBoxTheScoreAndTheDistanceLabel()
	{
		Level();
		// The HUD draws the distance label at x = 1120, an empty label 300 wide and the scoreBg
		// texture.
		Assert.Contains(Engine.drawn, d => d.text == "Distance Travelled: " && d.rect.x == 1120);
		Assert.Contains(Engine.drawn, d => d.text == "" && d.rect.width == 300);
		Assert.True(Shown("scoreBg"));
	}
}
