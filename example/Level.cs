// The host's part of level 0: the objects that its scene would hold and the prefabs they use, with blank
// placeholder art (silent clips, empty textures and renderers).
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;

public static class Level
{
	/// <summary>
	/// Prefab handles that MakePrefabs fills on the first build only. Engine.Prefab takes their
	/// objects out of the scene list, so Load does not destroy them and later builds reuse the same
	/// instances.
	/// </summary>
	public static Spawnable Chest, Key, Monster, Npc, Dragon, Deco, Obstacle;
	/// <summary>
	/// Arrow also tells whether the prefabs exist yet: Build tests it for null before calling
	/// MakePrefabs.
	/// </summary>
	public static GameObject Arrow, Coin, PathEnd;

	/// <summary>
	/// Must run before Engine.Load(0). The layer names make NameToLayer("Player") in CrewMember
	/// resolve to 8, and Build becomes the builder that Load calls for index 0.
	/// </summary>
	public static void Register()
	{
		Engine.NameLayer(8, "Player");
		Engine.NameLayer(9, "Moving");
		Engine.NameLayer(10, "Effect");
		Engine.AddLevel(0, Build);
	}

	/// <summary>
	/// Creates an empty object under parent at a local offset. Every sub-part in this level, from
	/// arms to spawn points, is made this way, and the Transform is returned so callers can chain
	/// onto it.
	/// </summary>
	static Transform Child(Component parent, string name, Vector3 position)
	{
		var t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = position;
		return t;
	}

	static AudioClip[] Clips(string name)
	{
		// One silent mono clip of 22050 samples at 44100 Hz, so half a second long. It is wrapped
		// in an array because the sound fields it fills take arrays of clips.
		return new[] { AudioClip.Create(name, 22050, 1, 44100, false, false) };
	}

	static Transform[] Arms(Transform model)
	{
		// Two arm objects at height 1, half a unit either side of the model. CrewMember relies on
		// index 1 being the right arm when it hangs the bow.
		return new[] { Child(model, "Arm L", new Vector3(-0.5f, 1, 0)), Child(model, "Arm R", new Vector3(0.5f, 1, 0)) };
	}

	static T Prefab<T>(T part) where T : Component
	{
		// Marks the part's object and every child that exists at this moment as an asset, then
		// returns the same part so the call can wrap a constructor chain.
		Engine.Prefab(part.gameObject);
		return part;
	}

	static void Body(GameObject go)
	{
		// Shared by creatures and crew. Both colliders are centred one unit up, so with Unity's
		// default height of two their bottoms sit at the object's origin.
		go.AddComponent<Seeker>();
		go.AddComponent<CharacterController>().center = Vector3.up;
		go.AddComponent<CapsuleCollider>().center = Vector3.up;
	}

	/// <summary>
	/// Builds one enemy-style prefab; only name, danger and health differ between calls. For
	/// example, Monster gets danger 0.5 and 10 health, and Dragon gets 1 and 30.
	/// </summary>
	static Spawnable Creature(string name, float danger, int health)
	{
		var go = new GameObject(name);
		var model = Child(go.transform, "Model", Vector3.zero);
		var spawnable = go.AddComponent<Spawnable>();
		spawnable.danger = danger;
		var enemy = go.AddComponent<MovementEnemy>();
		enemy.anger = Clips("anger");
		enemy.model = model;
		enemy.head = Child(model, "Head", new Vector3(0, 1.5f, 0));
		var attackable = go.AddComponent<Attackable>();
		attackable.arms = Arms(model);
		attackable.maxHealth = health;
		attackable.soundHurt = Clips("monster hurt");
		attackable.soundDeath = Clips("monster death");
		go.AddComponent<AIFollower>();
		Body(go);
		// Prefab comes last because it marks only the children present when it runs. A part
		// attached afterwards would stay a live scene object under an asset parent.
		return Prefab(spawnable);
	}

	/// <summary>
	/// Deliberately not turned into a prefab here: the callers attach their own components and
	/// children first and then call Prefab themselves.
	/// </summary>
	static Spawnable Treasure(string name, float treasure)
	{
		var spawnable = new GameObject(name).AddComponent<Spawnable>();
		spawnable.treasure = treasure;
		spawnable.gameObject.AddComponent<Possessable>();
		return spawnable;
	}

	static void MakePrefabs()
	{
		var arrow = new GameObject("Arrow").AddComponent<Projectile>();
		// The mask has only the Default layer's bit set. Default is layer 0, so the mask value is
		// 1 << 0 = 1.
		arrow.layerMask = 1 << LayerMask.NameToLayer("Default");
		arrow.gameObject.AddComponent<Rigidbody>();
		Arrow = Prefab(arrow).gameObject;

		var coin = new GameObject("Coin").AddComponent<Coin>();
		coin.gameObject.AddComponent<Rigidbody>();
		// Radius 0.3 gives the coin a small pickup shape.
		coin.gameObject.AddComponent<CapsuleCollider>().radius = 0.3f;
		Coin = Prefab(coin).gameObject;

		// Used as the crew followers' endOfPathEffect in CrewMember.
		PathEnd = Prefab(new GameObject("Path End").AddComponent<DestroyMe>()).gameObject;

		Chest = Treasure("Chest", 1);
		var chest = Chest.gameObject.AddComponent<Chest>();
		// Points at the Coin prefab's component, so the Coin must be built before the Chest in
		// this method.
		chest.coinPrefab = Coin.GetComponent<Coin>();
		chest.lid = Child(chest, "Lid", new Vector3(0, 1, 0));
		Prefab(Chest);

		Key = Treasure("Key", 1);
		var item = Key.gameObject.AddComponent<Item>();
		// Icon held five units above the key, the same height used for the other minimap icons and
		// markers.
		item.minimapIcon = Child(item, "Minimap Icon", new Vector3(0, 5, 0)).gameObject;
		// Rotator turns a separate Model child one unit up, not the key object itself.
		Key.gameObject.AddComponent<Rotator>().targets = new[] { Child(item, "Model", Vector3.up) };
		Prefab(Key);

		Monster = Creature("Monster", 0.5f, 10);
		Npc = Creature("Npc", 0, 10);
		Dragon = Creature("Dragon", 1, 30);
		Deco = Prefab(new GameObject("Deco").AddComponent<Spawnable>());
		var obstacle = new GameObject("Obstacle").AddComponent<Spawnable>();
		// The obstacle differs from the plain Deco prefab only by this value of 1.
		obstacle.obstacle = 1;
		Obstacle = Prefab(obstacle);
	}

	/// <summary>
	/// Makes one tile template left in the scene. Each side is fully decided: notWalkable is always
	/// the inverse of walkable, so no side stays undecided. A "Dead End" opens only its Down side.
	/// Every template gets the same five spawn points: treasure and monsters 8 units off centre,
	/// deco and obstacle in corners 12 off.
	/// </summary>
	static Tile Template(string name, bool left, bool right, bool up, bool down)
	{
		var tile = new GameObject(name).AddComponent<Tile>();
		tile.directions = new Directions
		{
			left = new Dir(Dir.Left, left, !left),
			right = new Dir(Dir.Right, right, !right),
			up = new Dir(Dir.Up, up, !up),
			down = new Dir(Dir.Down, down, !down)
		};
		Point(tile, SpawnPoint.SpawnType.Treasure, new Vector3(8, 0, 8));
		Point(tile, SpawnPoint.SpawnType.Monster, new Vector3(-8, 0, 8));
		Point(tile, SpawnPoint.SpawnType.Monster, new Vector3(8, 0, -8));
		Point(tile, SpawnPoint.SpawnType.Deco, new Vector3(-12, 0, -12));
		Point(tile, SpawnPoint.SpawnType.Obstacle, new Vector3(12, 0, -12));
		return tile;
	}

	static SpawnPoint Point(Tile tile, SpawnPoint.SpawnType type, Vector3 position)
	{
		// The enum value's name goes into the object name, e.g. "Spawn Monster".
		var point = Child(tile, "Spawn " + type, position).gameObject.AddComponent<SpawnPoint>();
		point.type = type;
		return point;
	}

	static CapsuleCollider Trigger(Tile tile, string name, Vector3 position)
	{
		var trigger = Child(tile, name, position).gameObject.AddComponent<CapsuleCollider>();
		// Layer 2, which Unity's raycasts skip by default, so the trigger capsule does not block
		// ray tests.
		trigger.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		trigger.isTrigger = true;
		// Radius 3 around the point it is placed at.
		trigger.radius = 3;
		return trigger;
	}

	/// <summary>Level 0, in the order that its scene holds the objects.</summary>
	public static void Build()
	{
		System.Console.WriteLine("-- level 0 loaded");
		// Build runs on every Load(0), but the prefabs survive loads, so they are made only the
		// first time, while Arrow is still null.
		if (Arrow == null) MakePrefabs();

		var astar = new GameObject("AstarPath");
		astar.AddComponent<AstarPath>();
		astar.AddComponent<UnityReferenceHelper>();
		new GameObject("MapGenerator").AddComponent<MapGenerator>();
		var generator = new GameObject("TileGenerator").AddComponent<TileGenerator>();
		// Both treasure kinds are offered, so the generator can place a Chest or a Key.
		generator.treasure = new List<Spawnable> { Chest, Key };
		generator.monsters = new List<Spawnable> { Monster };
		generator.npcs = new List<Spawnable> { Npc };
		generator.deco = new List<Spawnable> { Deco };
		generator.obstacles = new List<Spawnable> { Obstacle };
		generator.dragon = Dragon;

		Template("Dead End", false, false, false, true);
		var straight = Template("Straight", false, false, true, true);
		Template("Corner", true, false, true, false);
		var t = Template("T", true, true, true, false);
		// Only the Cross template gets a Dragon point, at (-8, 0, -8), the quarter its other
		// points leave empty.
		Point(Template("Cross", true, true, true, true), SpawnPoint.SpawnType.Dragon, new Vector3(-8, 0, -8));

		// The gate sits 12 units along the Straight tile's Up side, one of its two open sides.
		var gate = Trigger(straight, "Gate", new Vector3(0, 0, 12)).gameObject.AddComponent<Gate>();
		gate.gates = new[] { Child(gate, "Leaf L", new Vector3(-2, 0, 0)), Child(gate, "Leaf R", new Vector3(2, 0, 0)) };
		// Opposite angles for the two leaves, +90 for the left and -90 for the right, so they
		// swing apart.
		gate.openRotations = new[] { new Vector3(0, 90, 0), new Vector3(0, -90, 0) };
		gate.unlock = Clips("unlock");
		gate.minimapIcon = Child(gate, "Minimap Icon", new Vector3(0, 5, 0)).gameObject;
		var blockade = Trigger(t, "Blockade", Vector3.zero).gameObject.AddComponent<TriggerBlockade>();
		// Links the blockade to the T tile's two Monster points. This must follow Template, which
		// creates those points as children.
		blockade.linkedSpawnpoints = t.GetComponentsInChildren<SpawnPoint>().Where(p => p.type == SpawnPoint.SpawnType.Monster).ToArray();

		var rig = new GameObject("Camera Rig").AddComponent<Focus>();
		var camera = Child(rig, "Main Camera", new Vector3(0, 30, -20));
		// The camera sits at (0, 30, -20). Adding the look direction (0, -30, 20) reaches (0, 0,
		// 0), so it looks straight at the rig's origin.
		camera.localRotation = Quaternion.LookRotation(new Vector3(0, -30, 20));
		// Unity's Camera.main finds a camera by this tag.
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<Camera>();
		camera.gameObject.AddComponent<AudioListener>();

		new GameObject("CentralSound").AddComponent<CentralSound>().samples = new CentralSound.Samples
		{
			fireArrow = Clips("fire arrow"), arrowHit = Clips("arrow hit"), playerHit = Clips("player hit"),
			playerDeath = Clips("player death"), randomJunk = Clips("junk"), coin = Clips("coin"),
			openChest = Clips("open chest"), pickup = Clips("pickup")
		};

		var particles = new GameObject("ParticlesFight").AddComponent<ParticlesFight>();
		particles.systemDust = Child(particles, "Dust", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
		particles.systemSparks = Child(particles, "Sparks", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
		particles.systemBlood = Child(particles, "Blood", Vector3.zero).gameObject.AddComponent<ParticleSystem>();
		particles.systemBling = Child(particles, "Bling", Vector3.zero).gameObject.AddComponent<ParticleSystem>();

		new GameObject("MusicControl").AddComponent<MusicControl>().musics = new[] { Mood.Happy, Mood.Standard, Mood.Battle }
			.Select(m => new MusicControl.Music { mood = m, clip = AudioClip.Create(m + " music", 441000, 2, 44100, false, true) }).ToList();

		var hud = new GameObject("HUD").AddComponent<EnableOnStart>();
		var score = Child(hud, "Score", Vector3.zero).gameObject;
		score.AddComponent<UnityEngine.UI.Text>();
		score.AddComponent<Score>();
		// The score starts inactive and is handed to the HUD component's targets list.
		score.SetActive(false);
		hud.targets = new[] { score };

		// Three identical crew members, each built by CrewMember.
		for (int i = 0; i < 3; i++) CrewMember();
	}

	static void CrewMember()
	{
		// Resolves to layer 8 only because Register named it, so Register must run before the
		// level loads.
		var go = new GameObject("Crew") { layer = LayerMask.NameToLayer("Player") };
		var model = Child(go.transform, "Model", Vector3.zero);
		// This placeholder renderer is the one RandomTexture receives at the end of the method.
		var renderer = model.gameObject.AddComponent<Renderer>();
		var control = go.AddComponent<MovementControl>();
		control.projectilePrefab = Arrow;
		control.shootSpeed = 30;
		// Arrows leave from height 1 and half a unit in front of the crew member.
		control.shootSource = Child(go.transform, "Shoot Source", new Vector3(0, 1, 0.5f));
		control.model = model;
		control.head = Child(model, "Head", new Vector3(0, 1.5f, 0));
		control.miniMapMarker = Child(go.transform, "Minimap Marker", new Vector3(0, 5, 0)).gameObject;
		control.miniMapMarker.AddComponent<FaceCamera>();
		var attackable = go.AddComponent<Attackable>();
		attackable.arms = Arms(model);
		// Index 1 is the right arm created by Arms, so the bow hangs there.
		attackable.weapon = Child(attackable.arms[1], "Bow", Vector3.zero).gameObject;
		attackable.soundHurt = Clips("crew hurt");
		attackable.soundDeath = Clips("crew death");
		var follower = go.AddComponent<AIFollower>();
		follower.endOfPathEffect = PathEnd;
		follower.speed = 6;
		Body(go);
		go.AddComponent<Character>();
		var clothes = go.AddComponent<RandomTexture>();
		clothes.textures = new[] { new Texture { name = "Cloth A" }, new Texture { name = "Cloth B" } };
		clothes.renderers = new[] { renderer };
	}
}
