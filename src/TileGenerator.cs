/*
 * Builds tiles on demand. Generate reads the planned TileSpot for a grid position from
 * MapGenerator, and SpawnTile clones a library tile whose walkable exits fit the spot in one of
 * four rotations. Each SpawnPoint on the new tile is then filled by chance using the spot's
 * weights, and the start spot also gets one npc with danger of at most 0 and one deco with
 * obstacle of at most 0. A missing spot or tile reloads level 0. Tiles add themselves to both
 * lists in Tile.Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GGJ;

public class TileGenerator : MonoBehaviour {
	
	/// <summary>
	/// Filled with templates by Tile.Awake; the reference is readonly but its contents grow.
	/// </summary>
	public readonly List<Tile> tileLibrary = new List<Tile>();
    /// <summary>
    /// Placed tiles, searched by Tile.GetAt.
    /// </summary>
    public readonly List<Tile> tiles = new List<Tile>();

	public static TileGenerator Instance;

	public List<Spawnable> treasure;
	public List<Spawnable> monsters;

	public List<Spawnable> npcs;

	public List<Spawnable> deco;

	public List<Spawnable> obstacles;

	public Spawnable dragon;
	/// <summary>
	/// Set after the first dragon, so this generator spawns at most one.
	/// </summary>
	bool dragonSpawned;
	// Use this for initialization
	public void Awake()
    {
        Instance = this;
    }

	public void Update()
	{
        if (Input.GetButtonDown("Fire3"))
            Application.LoadLevel(0);
	}
	
	Tile SpawnTile(Int3 pos, TileSpot requirements)
	{
		// Four versions of the required exits: as given, and turned by 90 degrees one, two and
		// three times, each recording its turn count.
		Directions[] variant = new Directions[4];

		variant[0] = requirements.directions;
		
		for(int i=0;i<3;i++)
		{
			variant[i+1] = variant[i].TurnedBy90();
			variant[i+1].turnsRequired = i+1;
		}

		var possibilities = new List<KeyValuePair<Tile, int>>();
		foreach (var v in variant) {
		    // Each lambda captures its own copy of this iteration's variant.
		    var variation = v;
		    // A template is added once for each rotation it fits, which raises its odds; a tile
		    // walkable on all four sides that meets an all-walkable spot is added four times.
		    possibilities.AddRange( tileLibrary.Where(t => Matches(t.directions, variation)).Select(t=> new KeyValuePair<Tile, int>(t, variation.turnsRequired)) );
		}

		if(possibilities.Count <= 0){
			Debug.LogError("No tile found that fits :'(");
			return null;
		}
		
		var choice = possibilities.Random ();
		// Templates deactivate in Tile.Awake, so the clone starts inactive. Its Awake runs only at
		// SetActive below, after libraryTile and pos are set, so it registers as a placed tile and
		// updates the graph at the right place.
		var tile = (Tile)GameObject.Instantiate ( choice.Key );
		
		tile.libraryTile = false;
		tile.transform.position = pos.ToVector3 * Tile.size;
		tile.pos = pos;
		// For example, 2 turns gives a Y rotation of -180 degrees.
		tile.transform.rotation = Quaternion.Euler (0, choice.Value * -90, 0);//gamegym format to unity one
		tile.gameObject.SetActive(true);

        return tile;
	}

	bool Matches(Directions a, Directions b)
	{
		// Only walkable is compared; notWalkable does not affect matching.
		return MatchDir(a.left, b.left) && MatchDir(a.right, b.right) && MatchDir(a.up, b.up) && MatchDir(a.down, b.down);
	}

	bool MatchDir(Dir a, Dir b)
	{
		return a.walkable == b.walkable;
	}

	public Tile Generate(Int3 pos)
    {
        TileSpot spot = MapGenerator.Instance.GetAt(pos);

        if (spot == null)
        { //reached a dead end, restart?
            Application.LoadLevel(0);
            return null;
        }

		var tile = SpawnTile (pos,spot);

        if (!tile)
        {
            Application.LoadLevel(0);
            return null;
        }

		//and spawn stuff
		var spawns = tile.GetComponentsInChildren<SpawnPoint>();

		// One monster prefab per tile, so every monster spawned on a tile is of the same kind.
		var monster = monsters.Random();
        foreach (var spawn in spawns)
        {
            // Points from the spawn toward the tile center, so treasure faces the center.
            var dir = (tile.transform.position - spawn.transform.position);
            // Spot weights act as chances: a treasure value of 0.3 fills about 30% of treasure
            // points.
            if (spawn.type == SpawnPoint.SpawnType.Treasure && Random.value < spot.treasure)
            {
                spawn.spawned = (Spawnable)GameObject.Instantiate(treasure.Random(), spawn.transform.position, Quaternion.LookRotation(dir));
            }

            if (spawn.type == SpawnPoint.SpawnType.Monster && Random.value < spot.danger)
            {
                spawn.spawned = (Spawnable)GameObject.Instantiate(monster, spawn.transform.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
                spawn.spawned.GetComponent<MovementEnemy>().start = spawn;
            }

            // Deco uses a fixed 10% chance.
            if (spawn.type == SpawnPoint.SpawnType.Deco && Random.value < 0.1f)
                spawn.spawned = (Spawnable)GameObject.Instantiate(deco.Random(), spawn.transform.position, Quaternion.Euler(0, Random.Range(0, 360), 0));

            if (spawn.type == SpawnPoint.SpawnType.Obstacle && Random.value < spot.obstacle)
                spawn.spawned = (Spawnable)GameObject.Instantiate(obstacles.Random(), spawn.transform.position, spawn.transform.rotation);

            // Skips the start spot; outside it, the first Dragon point met always gets the dragon,
            // with no chance roll.
            if (dragonSpawned == false && spot != MapGenerator.Instance.Start && spawn.type == SpawnPoint.SpawnType.Dragon)
            {
                dragonSpawned = true;
                spawn.spawned = (Spawnable)GameObject.Instantiate(dragon, spawn.transform.position, spawn.transform.rotation);
            }
        }

        if(spot == MapGenerator.Instance.Start)
        {
            // On the start spot, one still-empty Monster point gets an npc with danger of at most
            // 0, only when both picks are non-null.
            var spawn = spawns.Where(s=>!s.spawned && s.type == SpawnPoint.SpawnType.Monster).Random();
            var m = npcs.Where(n=>n.danger <= 0).Random();

            if(spawn && m)
            {
                spawn.spawned = (Spawnable)GameObject.Instantiate(m, spawn.transform.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
                spawn.spawned.GetComponent<MovementEnemy>().start = spawn;
            }

            // This local shadows the deco field, so the field is read as this.deco.
            var deco = spawns.Where(s=>!s.spawned && s.type == SpawnPoint.SpawnType.Deco).Random();
            var d = this.deco.Where(n=>n.obstacle <= 0).Random();

            if (deco && d)
                deco.spawned = (Spawnable)GameObject.Instantiate(d, deco.transform.position, Quaternion.Euler(0, Random.Range(0, 360), 0));
        }

        if(!tile)
        { //something must have gone terribly wrong, emergency restart
            Application.LoadLevel(0);
        }

        return tile;
    }

}
