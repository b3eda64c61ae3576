using System.Collections.Generic;
using System.Linq;
using GGJ;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in: a scene under a fixed seed, frames and input, and copies of level 0's prefabs.</summary>
static class Play
{
	public static MovementControl Active { get { return MovementControl.activeControlled; } }

	public static void Empty(int seed)
	{
		Random.seed = seed;
		Engine.AddLevel(9, () => { });
		Engine.Load(9);
	}

	/// <summary>Level 0 as the example builds it, after its first frame.</summary>
	public static void Level0(int seed)
	{
		Random.seed = seed;
		Level.Register();
		Engine.Load(0);
		Frames(1);
	}

	/// <summary>Removes the monsters that chance put on the map (the start tile's npc).</summary>
	public static void Calm()
	{
		foreach (var enemy in UnityEngine.Object.FindObjectsOfType<MovementEnemy>()) UnityEngine.Object.Destroy(enemy.gameObject);
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	public static void Walk(float horizontal, float vertical, int frames)
	{
		Engine.SetAxis("Horizontal", horizontal);
		Engine.SetAxis("Vertical", vertical);
		Frames(frames);
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
	}

	public static T Place<T>(T prefab, Vector3 offset) where T : Component
	{
		return (T)UnityEngine.Object.Instantiate(prefab, Active.transform.position + offset, Quaternion.identity);
	}

	/// <summary>A live copy of the tile template that holds a T, placed so that the T stands on the active member.</summary>
	public static T TileWith<T>() where T : Component
	{
		var tile = (Tile)UnityEngine.Object.Instantiate(TileGenerator.Instance.tileLibrary.First(t => t.GetComponentsInChildren<T>().Any()));
		var part = tile.GetComponentsInChildren<T>()[0];
		tile.libraryTile = false;
		tile.transform.position = Active.transform.position - part.transform.localPosition;
		tile.gameObject.SetActive(true);
		return part;
	}

	public static List<TileSpot> Spots(MapGenerator map)
	{
		int size = MapGenerator.mapSize;
		return Enumerable.Range(0, size * size).Select(i => map.GetAt(new Int3(i % size, 0, i / size))).Where(s => s != null).ToList();
	}

	public static bool[] Walkable(Directions d) { return d.All.Select(s => s.walkable).ToArray(); }

	public static string Music()
	{
		string playing = Program.Music();
		Xunit.Assert.NotNull(playing);
		return playing;
	}
}
