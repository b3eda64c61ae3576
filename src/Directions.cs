/*
 * Holds the four edge Dir values of a grid tile. Rotated or mirrored sets are made by rearranging
 * them into new Directions objects.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class Directions
{
	internal int turnsRequired;

	public Dir left = new Dir(Dir.Left, false, false);
	public Dir right = new Dir(Dir.Right, false, false);
	public Dir up = new Dir(Dir.Up, false, false);
	public Dir down = new Dir(Dir.Down, false, false);

	public Directions() {}

	public override string ToString ()
	{
		return string.Format("Dirs ({0}|{1}|{2}|{3})", left.walkable, right.walkable, up.walkable, down.walkable);
	}

	public IEnumerable<Dir> All 
	{
		get {
			// The order left, right, up, down matters, because GetDirectionsForNew indexes this
			// sequence by position.
			return new Dir[] {left, right, up, down};
		}
	}

	public static Directions Any 
	{
		get {
			return new Directions() {
				left = new Dir(Dir.Left, true, false),
				right = new Dir(Dir.Right, true, false),
				up = new Dir(Dir.Up, true, false),
				down = new Dir(Dir.Down, true, false)
				};
		}
	}

	public static Directions None 
	{
		get {
			return new Directions();
		}
	}

	public int Count 
	{
		get 
		{
			return All.Count(dir => dir.walkable);
		}
	}

	/// <summary>
	/// Each slot takes the opposite slot's Dir: left swaps with right, and up swaps with down.
	/// </summary>
	public Directions InvertedDirs
	{ 
		get {
			return new Directions() 
			{
				left=this.right, 
				right=this.left, 
				up=this.down, 
				down=this.up
			};
		}
	}

	public Directions ApplyRotation(Quaternion rotation)
	{
		// Adding 360 makes n at least 4, and the loop turns ceil(n) times. 0° gives n = 4
		// (identity), 90° gives n = 5, and 45° gives n = 4.5, which also makes five turns.
		float y = rotation.eulerAngles.y + 360;
		float n = y / 90f;
		Directions dirs = this;

		for(int i = 0; i < n; i ++)
		{
			dirs = dirs.TurnedBy90();
		}

		return dirs;
	}

	public Directions TurnedBy90()
	{
		return new Directions() { down=right, left=down, up=left, right=up };
	}
}
