/*
 * Square map tiles on a grid with a side of 40 world units. A library tile registers as a template
 * with TileGenerator and deactivates in Awake; a placed tile joins TileGenerator.tiles and asks
 * AstarPath to update the graphs over its bounds. Mood is computed from what the tile's spawn
 * points hold, and in the editor the tile snaps to the grid and draws its exits.
 */
using UnityEngine;
using System.Linq;
using GGJ;

public enum Mood { Happy, Standard, Battle }
public class Tile : MonoBehaviour {

    public const int size = 40;
    /// <summary>
    /// Grid coordinates; the world position is pos times size.
    /// </summary>
    public Int3 pos;

	public Directions directions;

	/// <summary>
	/// Defaults to true, so tiles already in the scene become templates; TileGenerator clears it on
	/// clones before activating them.
	/// </summary>
	internal bool libraryTile = true;

    Mood mood = Mood.Standard;

    public Mood Mood {
        get
        {
            var spawns = GetComponentsInChildren<SpawnPoint>();
            // Danger counts only spawns that are alive and aggressive, so a defeated or calm
            // monster no longer gives Battle.
            float danger = spawns.Sum(s => (s.spawned && s.spawned.Alive && s.spawned.Aggressive) ? s.spawned.danger : 0);
            float treasure = spawns.Sum(s => s.spawned ? s.spawned.treasure : 0);
            float obstacle = spawns.Sum(s => s.spawned ? s.spawned.obstacle : 0);

            // Battle wins over Happy: with danger 0, treasure 0.6 gives Happy while treasure 0.5
            // gives Standard.
            if (danger > 0) return Mood.Battle;
            if (treasure > 0.5f) return Mood.Happy;

            return Mood.Standard;
        }
    }
	public void OnDrawGizmosSelected()
	{	
	    if(Application.isPlaying)
		    return;

        var p = transform.position;
	    // Snaps x and z to the grid, e.g. x = 57 gives round(1.425) * 40 = 40; y is kept and
	    // rotation is reset.
	    p.x = Mathf.Round(p.x/size)*size;
	    p.z = Mathf.Round(p.z/size)*size;
        transform.position = p;
        transform.rotation = Quaternion.identity;
	}

	public void OnDrawGizmos()
	{
	    if(!Application.isPlaying)	
		    Draw(directions, transform.rotation, transform.position);
	}

	public static void Draw(Directions tileDirs, Quaternion tileRot, Vector3 tilePos)
	{
		// Turns the exits into the tile's world orientation before drawing them.
		var dirs = tileDirs.ApplyRotation (tileRot);

		Gizmos.color = Color.green;

	    foreach (var dir in dirs.All)
	    {
	        if( dir.walkable ) {
	            Gizmos.color = Color.green;
				// Integer math: 40 * 3 / 8 = 15, so markers sit 15 units out from the center with
				// size 5.
				Gizmos.DrawWireCube(tilePos + dir.offset.ToVector3*(Tile.size*3/8), Vector3.one*size/8);
	        }

            // This check is separate from walkable, so one exit can draw both markers.
            if (dir.notWalkable)
            {
                Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(tilePos + dir.offset.ToVector3*(Tile.size*3/8), size/8);
            }
	    }
	}

    public void Awake()
    {
        if(libraryTile)
        { //library tiles are used by the generator, ignore them otherwise
            TileGenerator.Instance.tileLibrary.Add(this);
            gameObject.SetActive(false);
        }
        else
        {
            TileGenerator.Instance.tiles.Add(this);
            // The graph update covers a box 40 wide, 10 tall and 40 deep, centered on the tile.
            AstarPath.active.UpdateGraphs( new Bounds(){center = transform.position,size = new Vector3(size,10,size)});
        }
    }

    public static Int3 WorldToPos(Vector3 worldPos)
    {
        return Int3.Get(worldPos / Tile.size);
    }

    public static Tile GetAt(Vector3 position)
    {
        var pos = Int3.Get(position / Tile.size);
        // Compares only x and z; it returns null where no placed tile exists, and templates are
        // never in this list.
        return TileGenerator.Instance.tiles.FirstOrDefault(tile => tile.pos.x == pos.x && tile.pos.z == pos.z);
    }
}
