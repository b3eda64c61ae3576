/*
 * Grows a random tile layout from the centre of a mapSize by mapSize grid, expanding one open spot
 * per frame. CreateBranches settles each edge as walkable or forbidden and creates spots behind
 * new walkable edges. GetDirectionsForNew seeds a new spot's edges from the border and its placed
 * neighbours, so both sides of a shared edge agree. When nothing is left open, the last created
 * spot becomes Final.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapGenerator : MonoBehaviour 
{
	public static MapGenerator Instance;
	TileSpot[,] map;

	public static int mapSize = 21;
	public TileSpot Start {get; private set;}
	public TileSpot Final {get; private set;}

	public int desiredTileCount = 20;
	[Range(0, 1)]
	public float branchChance = 0.2f;

	public AnimationCurve curveDanger = AnimationCurve.Linear (0, 0, 1, 1);
	public AnimationCurve curveTreasure = AnimationCurve.Linear (0, 0, 1, 1);
	public AnimationCurve curveObstacles = AnimationCurve.Linear (0, 0, 1, 1);

	/// <summary>
	/// Every spot placed so far, in creation order.
	/// </summary>
	List<TileSpot> created = new List<TileSpot> ();

	public void Awake ()
	{
		Instance = this;
		StartCoroutine(Generate());
	}

	IEnumerator<YieldInstruction> Generate ()
	{
		map = new TileSpot[mapSize, mapSize];
		var startPos = new GGJ.Int3(mapSize / 2, 0, mapSize / 2);
		Start = new TileSpot ()
		{
			pos = startPos,
			directions = GetStartDirections()
		};
		map[startPos.x, startPos.z] = Start;
		created.Add (Start);

		var open = new List<TileSpot> {Start};

		while(open.Count > 0)
		{
			// Yielding first spreads generation across frames.
			yield return null;

			var ordered = open.OrderBy(tile => Vector3.Distance(tile.pos.ToVector3, Start.pos.ToVector3)).ToArray();
			// Picks one of the two spots closest to Start.
			var next = ordered[Random.Range(0, Mathf.Min (2, ordered.Length))];

			open.Remove(next);

			CreateBranches(next, open);
		}

		Final = created.Last();

		// With desiredTileCount 20, fewer than 14 spots reloads scene 0.
		if(Final == Start || created.Count < desiredTileCount * 0.7f)
		{
			Application.LoadLevel(0);
		}
	}

	private Directions GetStartDirections()
	{
		var start = new Directions()
		{
			left = new Dir(Dir.Left, false, true),
			right = new Dir(Dir.Right, false, true),
			up = new Dir(Dir.Up, false, true),
			down = new Dir(Dir.Down, false, true),
		};

		// Start gets exactly one open edge, and the other three stay forbidden.
		var one = start.All.ToList()[Random.Range(0, 4)];
		one.walkable = true;
		one.notWalkable = false;

		return start;
	}

	private void CreateBranches(TileSpot spot, List<TileSpot> open)
	{
		var dirs = spot.directions.All.Shuffle().ToArray();
		int alreadyForbidden = dirs.Count(dir => dir.notWalkable);
		int alreadyWalkable = dirs.Count(dir => dir.walkable);

		// More open spots mean fewer branches. With branchChance 0.2, an empty open list allows
		// chance up to 1, one open spot up to 0.2, and two or more force 0.
		float chance = Random.Range(0, 1f - Mathf.Clamp01( open.Count * (1f-branchChance)) );

		// Once created plus open reaches desiredTileCount, no untouched edge is opened.
		int countWanted = created.Count + open.Count;
		//filled with tiles
		bool done = countWanted >= desiredTileCount;

		int maxNew = done ? 0 : 4 - alreadyForbidden - alreadyWalkable;
		int minWanted = (done ? 0 : 1);

		// targetCount is a budget of untouched edges to open. With one edge walkable, one
		// forbidden and chance 0.5, it is 1.5: the first untouched edge opens and the second
		// closes.
		float targetCount = Mathf.Lerp(minWanted, maxNew, chance);

		foreach(var newDir in dirs)
		{
			var existing = GetTileSpot(spot.pos + newDir.offset);
			bool walkable;
			if(existing != null)
			{
				var check = newDir;
				// The neighbour's matching edge is the one whose offset points back at this spot.
				var otherDir = existing.directions.All.First(d => d.offset == check.offset.Inverted);
				// Edges already set on either side are kept, and only untouched edges draw on the
				// budget. The result is written to both sides.
				walkable = !otherDir.notWalkable;
				if(walkable && !otherDir.walkable) //untouched
				{
					if(targetCount > 0.5f)
						targetCount --;
					else
						walkable = false;
				}
				newDir.walkable = walkable;
				newDir.notWalkable = !walkable;

				otherDir.walkable = walkable;
				otherDir.notWalkable = !walkable;
			}
			else
			{
				walkable = !newDir.notWalkable;
				if(walkable && !newDir.walkable) //untouched
				{
					if(targetCount > 0.5f)
						targetCount--;
					else
						walkable = false;
				}
				newDir.walkable = walkable;
				newDir.notWalkable = !walkable;
			}

			if(walkable)
			{
				Debug.DrawLine(spot.pos.ToVector3 * Tile.size, (spot.pos + newDir.offset).ToVector3 * Tile.size, Color.green, 100);
			}
			else
				Debug.DrawLine(spot.pos.ToVector3 * Tile.size, (spot.pos + newDir.offset).ToVector3 * Tile.size, Color.red, 1);

		}

		// Creates a spot in each empty cell behind a walkable edge and queues it for expansion.
		foreach(var newDir in dirs)
		{
			var existing = GetTileSpot(spot.pos + newDir.offset);
			if(existing == null && !newDir.notWalkable && newDir.walkable)
			{
				var pos = spot.pos + newDir.offset;
				float treasure = curveTreasure.Evaluate(Random.value);
				// Danger rises with treasure: treasure 0.6 and a curve value of 0.3 give danger
				// 0.6.
				float danger = curveDanger.Evaluate(Random.value) + (treasure / 2);
				float obstacle = curveObstacles.Evaluate(Random.value);
				var newSpot = new TileSpot()
				{
					pos = pos,
					directions = GetDirectionsForNew(pos),
					danger = danger,
					obstacle = obstacle,
					treasure = treasure
				};

				open.Add (newSpot);
				created.Add (newSpot);

				map[pos.x, pos.z] = newSpot;
			}
		}

	}

	/// <summary>
	/// Returns null both for empty cells and for positions off the map.
	/// </summary>
	private TileSpot GetTileSpot(GGJ.Int3 pos)
	{
		if(pos.x < 0) return null;
		if(pos.z < 0) return null;
		if(pos.x >= mapSize) return null;
		if(pos.z >= mapSize) return null;

		return map[pos.x, pos.z];
	}

	private Directions GetDirectionsForNew(GGJ.Int3 newPos)
	{
		var poss = new GGJ.Int3[] {
			newPos + Dir.Left,
			newPos + Dir.Right,
			newPos + Dir.Up,
			newPos + Dir.Down,
		};

		var forbidden = new bool[4];
		var walkable = new bool[4];

		for (int i = 0; i < poss.Length; i ++) 
		{
			var pos = poss[i];
			if(pos.x < 0)
				forbidden[i] = true;
			else if(pos.x >= mapSize)
				forbidden[i] = true;
			else if(pos.z < 0)
				forbidden[i] = true;
			else if(pos.z >= mapSize)
				forbidden[i] = true;
			else
			{
				var tile = map[pos.x, pos.z];
				if(tile != null)
				{
					// Index i names the side of newPos, and the inverted set gives the neighbour's
					// edge facing back. For example, for the left neighbour it is that neighbour's
					// right edge.
					var otherDir = tile.directions.InvertedDirs.All.ToArray()[i];
					if(otherDir.walkable)
						walkable[i] = true;
					if(otherDir.notWalkable)
						forbidden[i] = true;
				}
			}
		}
		var dirs = new Directions()
		{
			left = new Dir(Dir.Left, walkable[0], forbidden[0]),
			right = new Dir(Dir.Right, walkable[1], forbidden[1]),
			up = new Dir(Dir.Up, walkable[2], forbidden[2]),
			down = new Dir(Dir.Down, walkable[3], forbidden[3])
		};

		return dirs;
	}

	/// <summary>
	/// Unlike GetTileSpot, this does no bounds check, so pos must lie inside the map.
	/// </summary>
	public TileSpot GetAt (GGJ.Int3 pos)
	{
		return map[pos.x, pos.z];
	}

	public void OnDrawGizmos ()
	{
		if(map == null) return;

		foreach(var spot in map)
		{
			if(spot != null)
				DrawSpot(spot);
		}
	}

	private void DrawSpot (TileSpot spot)
	{
		var pos = spot.pos.ToVector3 * Tile.size;
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(pos, new Vector3(Tile.size, 5, Tile.size));
		Tile.Draw(spot.directions, spot.rotation, pos);
	}
}
