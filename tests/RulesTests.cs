/*
 * Tests the game rules through the Play helper: each test loads level 0 under seed 1, mostly
 * clears chance monsters with Calm, then steps frames and checks health, monster pursuit, music
 * and level reload. All tests share static engine state, so the assembly runs them one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that play rests on.</summary>
public class RulesTests
{
	[Fact]
	public void DamageIsRoundedAndHealingOnlyComesWhileStandingStill()
	{
		Play.Level0(1);
		Play.Calm();
		var body = Play.Active.GetComponent<Attackable>();
		// As asserted, a 0.4 hit leaves health at 10 and a 1.6 hit takes it from 10 to 8.
		body.Damage(0.4f);
		Assert.Equal(10, body.health);
		body.Damage(1.6f);
		Assert.Equal(8, body.health);
		// Thirty frames standing still raise health from 8 to 8.1; thirty frames walking add
		// nothing.
		Play.Frames(30);
		Assert.Equal(8.1f, body.health, 2);
		Play.Walk(0, 1, 30);
		Assert.Equal(8.1f, body.health, 2);
		// From 8.1, a 0.4 hit leaves 8, and a negative amount heals nothing.
		body.Damage(0.4f);
		Assert.Equal(8, body.health);
		body.Damage(-5);
		Assert.Equal(8, body.health);

		var post = new GameObject("Post").AddComponent<Attackable>();
		// A bare Attackable borrows the player's death sound for both sounds, and one frame passes
		// before it is hit.
		post.soundHurt = post.soundDeath = body.soundDeath;
		Play.Frames(1);
		post.Damage(20);
		Assert.False(post.Alive);
	}

	[Fact]
	public void AMonsterTakesTheNearestLivingMemberThenAnotherThenWalksHome()
	{
		Play.Level0(1);
		Play.Calm();
		var home = new GameObject("Home").AddComponent<SpawnPoint>();
		home.transform.position = Play.Active.transform.position - new Vector3(0, 0, 15);
		var monster = Play.Place(Level.Monster, Vector3.zero).GetComponent<MovementEnemy>();
		monster.start = home;
		var crew = MovementControl.crew.ToArray();
		// Members stand 4, 8 and 14 units away, so the 4-unit one is taken first and the 8-unit
		// one after it dies.
		for (int i = 0; i < 3; i++) crew[i].transform.position = monster.transform.position + new Vector3(0, 0, new[] { 4, 8, 14 }[i]);
		Play.Frames(1);
		Assert.Same(crew[0].transform, monster.target.transform);
		crew[0].GetComponent<Attackable>().Damage(100);
		Play.Frames(1);
		Assert.Same(crew[1].transform, monster.target.transform);

		// At 15 units the monster drops its target within 30 frames, then walks home within 200
		// more.
		foreach (var member in crew) member.transform.position = monster.transform.position + new Vector3(0, 0, 15);
		Play.Frames(30);
		Assert.Null(monster.target);
		Assert.True(Vector3.Distance(monster.transform.position, home.transform.position) > 14);
		Play.Frames(200);
		Assert.True(Vector3.Distance(monster.transform.position, home.transform.position) <= 1.1f);
	}

	[Fact]
	public void BattleMusicStaysThroughAPursuitAndEndsWithIt()
	{
		Play.Level0(1);
		Play.Calm();
		var point = Play.Active.Tile.GetComponentsInChildren<SpawnPoint>().First(p => p.type == SpawnPoint.SpawnType.Monster);
		point.spawned = Play.Place(Level.Monster, new Vector3(4, 0, 0));
		Play.Frames(1);
		point.spawned.Aggressive = true;
		point.spawned.GetComponent<MovementEnemy>().attentionRange = 200;
		Play.Frames(31);
		// Generates the neighbour tile through the start tile's single walkable side.
		var calm = TileGenerator.Instance.Generate(MapGenerator.Instance.Start.pos + MapGenerator.Instance.Start.directions.All.Single(d => d.walkable).offset);
		foreach (var member in MovementControl.crew) member.transform.position = calm.transform.position;
		Play.Frames(31);
		Assert.Same(calm, Play.Active.Tile);
		Assert.Equal("Battle music", Play.Music());
		point.spawned.GetComponent<Attackable>().Damage(100);
		Play.Frames(31);
		Assert.NotEqual("Battle music", Play.Music());
	}

	[Fact]
	public void WalkingWhereThePlanHasNoSpotReloadsTheLevel()
	{
		Play.Level0(1);
		Play.Frames(60);
		var map = MapGenerator.Instance;
		var spots = Play.Spots(map);
		// A position past a blocked side of some spot where the map holds no spot.
		var empty = spots.SelectMany(s => s.directions.All.Where(d => !d.walkable).Select(d => s.pos + d.offset)).First(p => map.GetAt(p) == null);
		Play.Active.transform.position = empty.ToVector3 * Tile.size;
		Play.Frames(1);
		// A destroyed Unity object converts to false, so the old map is gone.
		Assert.False(map);
	}
}
