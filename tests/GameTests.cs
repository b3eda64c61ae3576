/*
 * Plays level 0 through: each test builds it with Play.Level0(1), runs frames with Play.Frames,
 * feeds input with Engine.SetAxis and Engine.Press, and then checks what the game made, moved or
 * destroyed. At the stub's fixed deltaTime, every 30 frames are one second, so frame counts act as
 * time limits. A destroyed object converts to false, which is how Assert.False on a map or
 * generator held from before detects a reload. MapGenerator.mapSize and Engine.quit are static and
 * outlive a test, so the tests that change them put them back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Play through level 0 as the example builds it.</summary>
public class GameTests
{
	[Fact]
	public void ATooSmallPlanReloadsTheLevel()
	{
		// A mapSize of 3 is the case under test. The finally block restores 21 so that later tests
		// do not build their maps at this size.
		MapGenerator.mapSize = 3;
		try
		{
			Play.Level0(1);
			var map = MapGenerator.Instance;
			Play.Frames(20);
			Assert.False(map);
		}
		finally { MapGenerator.mapSize = 21; }
	}

	[Fact]
	public void EverySpotGetsATileThatFitsAndTheStartTileAnNpcAndADeco()
	{
		Play.Level0(1);
		Play.Frames(60);
		var generator = TileGenerator.Instance;
		// Single requires that only the start tile exists after 60 frames; the other spots get
		// their tiles through the Generate calls below.
		var start = generator.tiles.Single();
		var atStart = start.GetComponentsInChildren<SpawnPoint>().Where(s => s.spawned).Select(s => s.spawned.name).ToList();
		Assert.Contains("Npc(Clone)", atStart);
		Assert.Contains("Deco(Clone)", atStart);

		foreach (var spot in Play.Spots(MapGenerator.Instance).Where(s => s != MapGenerator.Instance.Start))
			Assert.True(generator.Generate(spot.pos));
		foreach (var tile in generator.tiles)
			Assert.Equal(Play.Walkable(MapGenerator.Instance.GetAt(tile.pos).directions), Play.Walkable(tile.directions.ApplyRotation(tile.transform.rotation)));
		var spawned = generator.tiles.SelectMany(t => t.GetComponentsInChildren<SpawnPoint>()).Where(s => s.spawned).Select(s => s.spawned.name).ToList();
		Assert.Contains("Monster(Clone)", spawned);
		Assert.Contains("Obstacle(Clone)", spawned);
		Assert.Contains(spawned, n => n == "Chest(Clone)" || n == "Key(Clone)");
		Assert.True(spawned.Count(n => n == "Dragon(Clone)") <= 1);
	}

	[Fact]
	public void TheAxesSteerTheActiveMemberAndTheCameraEasesToTheTileEntered()
	{
		Play.Level0(1);
		// Single also asserts that the start has exactly one walkable side. Its offset serves as
		// axis input, so an offset of (1, 0, 0) gives Horizontal 1 and Vertical 0.
		var exit = MapGenerator.Instance.Start.directions.All.Single(d => d.walkable).offset;
		var from = Play.Active.transform.position;
		var startTile = Play.Active.Tile;
		Engine.SetAxis("Horizontal", exit.x);
		Engine.SetAxis("Vertical", exit.z);
		// Advances one frame at a time, for at most 200 frames (about 6.7 s), until the active
		// member stands on another tile.
		for (int i = 0; i < 200 && Play.Active.Tile == startTile; i++) Play.Frames(1);
		Play.Walk(0, 0, 0);
		Assert.True(Vector3.Dot(Play.Active.transform.position - from, exit.ToVector3) > 15);
		Assert.True(Play.Active.Tile.pos == MapGenerator.Instance.Start.pos + exit);
		var rig = Focus.Instance.transform;
		// Right after the crossing the rig must still be over 35 units from the new tile's centre,
		// and 90 frames (3 s) later within 1 unit, so it eases there rather than jumping.
		Assert.True(Vector3.Distance(rig.position, Play.Active.Tile.transform.position) > 35);
		Play.Frames(90);
		Assert.True(Vector3.Distance(rig.position, Play.Active.Tile.transform.position) < 1);
	}

	[Fact]
	public void TheOthersFollowAndFire2HandsControlToTheNext()
	{
		Play.Level0(1);
		var first = Play.Active;
		var exit = MapGenerator.Instance.Start.directions.All.Single(d => d.walkable).offset;
		Play.Walk(exit.x, exit.z, 60);
		Play.Frames(30);
		Assert.All(MovementControl.crew, c => Assert.True(Vector3.Distance(c.transform.position, first.transform.position) < 2));
		Engine.Press("Fire2");
		Play.Frames(2);
		Assert.NotSame(first, Play.Active);
		Assert.Same(Play.Active.transform, first.GetComponent<AIFollower>().target);
	}

	[Fact]
	public void Fire1ShootsAnArrowForEachMemberAndAHitHurtsAndAngersTheMonster()
	{
		Play.Level0(1);
		Play.Calm();
		Play.Walk(0, 1, 10);
		Play.Frames(20);
		var monster = Play.Place(Level.Monster, new Vector3(0, 0, 3)).GetComponent<MovementEnemy>();
		Engine.Press("Fire1");
		Play.Frames(13);
		Assert.Equal(3, Object.FindObjectsOfType<Projectile>().Length);
		Play.Frames(10);
		Assert.True(monster.GetComponent<Attackable>().health < 10);
		Assert.True(monster.Aggressive);
	}

	[Fact]
	public void AnAngryMonsterAngersItsNeighboursChasesFightsAndDies()
	{
		Play.Level0(1);
		Play.Calm();
		var first = Play.Place(Level.Monster, new Vector3(8, 0, 0));
		var second = Play.Place(Level.Monster, new Vector3(14, 0, 0));
		Play.Frames(1);
		first.Aggressive = true;
		// This is asserted without a frame in between: setting Aggressive on one monster must
		// anger the other, 6 units away, at once.
		Assert.True(second.Aggressive);
		var target = first.GetComponent<MovementEnemy>().target;
		Play.Frames(90);
		Assert.True(Vector3.Distance(first.transform.position, target.transform.position) <= 2);
		Assert.True(first.GetComponent<Attackable>().Fighting);
		Assert.True(target.health < 10);
		first.GetComponent<Attackable>().Damage(100);
		Assert.True(first.GetComponent<MovementEnemy>().Dead);
	}

	[Fact]
	public void ADeathPassesControlOnAndDropsTheItemAndTheLastOneReloadsTheLevel()
	{
		Play.Level0(1);
		Play.Calm();
		var key = Play.Place(Level.Key, Vector3.zero).GetComponent<Item>();
		Play.Frames(1);
		var carrier = key.carrier;
		Play.Active.GetComponent<Attackable>().Damage(100);
		// The key's carrier need not be the active member. Killing it too when it survived means
		// the holder has died either way.
		if (carrier.GetComponent<Attackable>().Alive) carrier.GetComponent<Attackable>().Damage(100);
		Assert.True(Play.Active && !Play.Active.Dead);
		Assert.Null(key.carrier);
		Assert.Null(key.transform.parent);

		var generator = TileGenerator.Instance;
		foreach (var member in MovementControl.crew.ToArray()) member.GetComponent<Attackable>().Damage(100);
		// The reload must fall between frame 80 and frame 95 after the crew dies, about 2.7 to 3.2
		// s. The generator is still alive after the first wait and gone after the second.
		Play.Frames(80);
		Assert.True(generator);
		Play.Frames(15);
		Assert.False(generator);
	}

	[Fact]
	public void AChestSpillsCoinsThatRaiseTheScore()
	{
		Play.Level0(1);
		Play.Calm();
		var chest = Play.Place(Level.Chest, new Vector3(1, 0, 0));
		Play.Frames(30);
		int coins = Object.FindObjectsOfType<Coin>().Length;
		Assert.InRange(coins, 5, 14);
		Play.Frames(30);
		Assert.False(chest);
		Play.Frames(240);
		// Each coin is collected by moving the active member onto it for one frame. With 7 coins,
		// for example, the score must be 7 and the text "x 7".
		foreach (var coin in Object.FindObjectsOfType<Coin>())
		{
			Play.Active.transform.position = coin.transform.position;
			Play.Frames(1);
		}
		Play.Frames(1);
		Assert.Equal(coins, Score.Instance.amount);
		Assert.Equal("x " + coins, Score.Instance.GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void AnItemGoesToFreeHandsAngersItsOwnersAndAKeyOpensAGate()
	{
		Play.Level0(1);
		Play.Calm();
		var owner = Play.Place(Level.Monster, new Vector3(6, 0, 0)).GetComponent<MovementEnemy>();
		var key = Play.Place(Level.Key, new Vector3(1, 0, 0)).GetComponent<Item>();
		Play.Frames(1);
		Assert.Same(key, key.carrier.Carrying);
		Assert.True(owner.Aggressive);

		var gate = Play.TileWith<Gate>();
		// This single frame must use up the key, turn the first gate leaf to 90 degrees about y
		// (compared to one decimal place) and hide the minimap icon.
		Play.Frames(1);
		Assert.False(key);
		Assert.Equal(90, gate.gates[0].localRotation.eulerAngles.y, 1);
		Assert.False(gate.minimapIcon.activeSelf);
	}

	[Fact]
	public void EnteringABlockadeAngersWhatWasSpawnedAtItsPoints()
	{
		Play.Level0(1);
		Play.Calm();
		var blockade = Play.TileWith<TriggerBlockade>();
		var point = blockade.linkedSpawnpoints[0];
		Assert.Same(blockade.transform.parent, point.transform.parent);
		point.spawned = Object.Instantiate(Level.Monster, point.transform.position, Quaternion.identity) as Spawnable;
		Play.Frames(1);
		Assert.True(point.spawned.Aggressive);
	}

	[Fact]
	public void MusicFollowsTheMoodAndSoundsAndParticlesPlay()
	{
		Play.Level0(1);
		Play.Calm();
		Play.Frames(30);
		Assert.Equal("Standard music", Play.Music());
		var point = Play.Active.Tile.GetComponentsInChildren<SpawnPoint>().First(p => p.type == SpawnPoint.SpawnType.Monster);
		point.spawned = Play.Place(Level.Monster, new Vector3(4, 0, 0));
		Play.Frames(1);
		point.spawned.Aggressive = true;
		// 31 frames, just over a second, is the time allowed for each change of music; here the
		// aggressive monster from a spawn point must bring battle music.
		Play.Frames(31);
		Assert.Equal("Battle music", Play.Music());
		point.spawned.GetComponent<Attackable>().Damage(100);
		Play.Frames(31);
		Assert.Equal("Standard music", Play.Music());

		var far = Play.Place(Level.Monster, new Vector3(15, 0, 0));
		Play.Frames(1);
		far.GetComponent<Attackable>().Damage(1);
		Play.Frames(31);
		Assert.Equal("Battle music", Play.Music());

		var clip = CentralSound.Instance.samples.coin[0];
		var sound = CentralSound.Instance.Play(clip);
		Assert.Equal(0.5f, sound.volume);
		Assert.True(sound.isPlaying);
		Play.Frames(16);
		Assert.False(sound);

		var particles = Object.FindObjectOfType<ParticlesFight>();
		var systems = new[] { particles.systemDust, particles.systemSparks, particles.systemBlood, particles.systemBling };
		var before = systems.Select(p => p.particleCount).ToArray();
		ParticlesFight.SpawnDust(Vector3.zero, 1);
		ParticlesFight.SpawnSpark(Vector3.zero, 2);
		ParticlesFight.SpawnBlood(Vector3.zero, 3);
		ParticlesFight.SpawnBling(Vector3.up, 4);
		Assert.Equal(Vector3.up, particles.systemBling.transform.position);
		Assert.Equal(new[] { 1, 2, 3, 4 }, systems.Select((p, i) => p.particleCount - before[i]));
	}

	[Fact]
	public void EachCrewMemberGetsAGeneratedName()
	{
		Play.Level0(1);
		Assert.All(MovementControl.crew, c => Assert.Matches("^[A-Z][a-z]+$", c.name));
		Assert.Equal(3, MovementControl.crew.Select(c => c.name).Distinct().Count());
	}

	[Fact]
	public void ADrawOfAHalfOrMoreGivesAFemaleNameAndBelowAMaleOne()
	{
		Play.Level0(1);
		var character = MovementControl.crew[0].GetComponent<Character>();
		foreach (bool female in new[] { true, false })
		{
			// Finds the first seed below 100 whose first Random.value is at least 0.5 for the
			// female case, or below 0.5 for the male one.
			int seed = Enumerable.Range(0, 100).First(s => { Random.seed = s; return Random.value >= 0.5f == female; });
			Random.seed = seed;
			character.Awake();
			// The expected names replay the seed with one draw spent first, so the test assumes
			// Awake draws once before it picks a name.
			string femaleName = AfterOneDraw(seed, NameGenerator.GetRandomNameFemale);
			string maleName = AfterOneDraw(seed, NameGenerator.GetRandomNameMale);
			Assert.NotEqual(femaleName, maleName);
			Assert.Equal(female ? femaleName : maleName, character.name);
		}
	}

	static string AfterOneDraw(int seed, System.Func<string> name)
	{
		Random.seed = seed;
		float draw = Random.value;
		return name();
	}

	[Fact]
	public void F5AndFire3ReloadTheLevelAndEscapeQuits()
	{
		Play.Level0(1);
		var generator = TileGenerator.Instance;
		Engine.Press(KeyCode.F5);
		Play.Frames(2);
		Assert.False(generator);
		generator = TileGenerator.Instance;
		Engine.Press("Fire3");
		Play.Frames(1);
		Assert.False(generator);
		Play.Frames(1);
		Engine.Press(KeyCode.Escape);
		Play.Frames(1);
		Assert.True(Engine.quit);
		// Reset, because the static flag would otherwise stay set for the tests that run
		// afterwards.
		Engine.quit = false;
	}
}
