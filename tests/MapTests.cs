/*
 * Checks how sides turn and invert, how world positions map to tile coordinates, and the plan a
 * MapGenerator grows.
 */
using System.Linq;
using GGJ;
using UnityEngine;
using Xunit;

public class MapTests
{
	static Directions Sides(bool left, bool right, bool up, bool down)
	{
		return new Directions { left = new Dir(Dir.Left, left, false), right = new Dir(Dir.Right, right, false), up = new Dir(Dir.Up, up, false), down = new Dir(Dir.Down, down, false) };
	}

	[Fact]
	public void TurnsAndInversionsMoveSidesAndShareThem()
	{
		var dirs = Sides(true, false, false, false);
		var turned = dirs.TurnedBy90();
		// Play.Walkable lists left, right, up, down, in the order Sides takes them. A quarter turn
		// moves the open left side to up as the same Dir object.
		Assert.Equal(new[] { false, false, true, false }, Play.Walkable(turned));
		Assert.Same(dirs.left, turned.up);
		Assert.Equal(new[] { false, true, false, false }, Play.Walkable(dirs.InvertedDirs));
		Assert.Same(dirs.left, dirs.InvertedDirs.right);
	}

	[Fact]
	public void ATemplateTurnedAsTheGeneratorTurnsItHasTheSidesThatWereAskedFor()
	{
		var wanted = Sides(true, false, true, false);
		for (int turns = 0; turns < 4; turns++)
		{
			var template = wanted;
			for (int i = 0; i < turns; i++) template = template.TurnedBy90();
			var placed = template.ApplyRotation(Quaternion.Euler(0, turns * -90, 0));
			Assert.Equal(Play.Walkable(wanted), Play.Walkable(placed));
		}
	}

	[Fact]
	public void AWorldPositionLandsOnTheNearestTileCentre()
	{
		// The expected values fit a 40-unit grid rounded to the nearest centre: 419/40 = 10.475
		// gives 10, 421/40 = 10.525 gives 11, and -21/40 = -0.525 gives -1.
		Assert.True(Tile.WorldToPos(new Vector3(419, 0, 421)) == new Int3(10, 0, 11));
		Assert.True(Tile.WorldToPos(new Vector3(-21, 0, 19)) == new Int3(-1, 0, 0));
	}

	[Fact]
	public void ThePlanGrowsFromOneExitAndBothSidesOfEveryEdgeAgree()
	{
		Play.Empty(3);
		var map = new GameObject("Map").AddComponent<MapGenerator>();
		Play.Frames(60);
		var spots = Play.Spots(map);
		Assert.True(spots.Count >= 14);
		Assert.Equal(1, map.Start.directions.Count);
		// Every open side must lead to a spot whose opposite side is open as well, so the plan has
		// no one-way edges.
		foreach (var spot in spots)
			foreach (var side in spot.directions.All.Where(d => d.walkable))
			{
				var next = map.GetAt(spot.pos + side.offset);
				Assert.NotNull(next);
				Assert.True(next.directions.All.Single(d => d.offset == side.offset.Inverted).walkable);
			}
	}
}
