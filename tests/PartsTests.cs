/*
 * Tests small behaviours, extension methods and pathfinding helpers, each on objects of its own
 * after Play.Empty(1). Make adds a component to an inactive object, runs the setup and only then
 * activates the object. The stub's SetActive therefore wakes the component with its fields already
 * set, as a scene would.
 */
using System;
using System.Linq;
using Pathfinding;
using Pathfinding.Util;
using UnityEngine;
using Xunit;

/// <summary>The small behaviours and the pathfinding fragments, each on an object of its own.</summary>
public class PartsTests
{
	/// <summary>A component set up before its object wakes, as a scene would hold it.</summary>
	static T Make<T>(Action<T> setup) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		var part = go.AddComponent<T>();
		setup(part);
		go.SetActive(true);
		return part;
	}

	[Fact]
	public void SmallBehavioursDoTheirOneThing()
	{
		Play.Empty(1);
		new GameObject("Listener").AddComponent<AudioListener>().transform.position = new Vector3(0, 0, 10);
		var facing = Make<FaceCamera>(f => f.faceAway = true);
		var spinning = new GameObject("Spinning").transform;
		Make<Rotator>(r => r.targets = new[] { spinning });
		var temporary = Make<DestroyMe>(d => { });
		var hidden = new GameObject("Hidden");
		hidden.SetActive(false);
		Make<EnableOnStart>(e => e.targets = new[] { hidden });
		Play.Frames(15);
		Assert.True(Vector3.Distance(facing.transform.forward, new Vector3(0, 0, -1)) < 0.01f);
		// 15 frames are half a second, so the expected 180 degrees means a half turn in that time,
		// compared to one decimal place.
		Assert.Equal(180, spinning.rotation.eulerAngles.y, 1);
		Assert.True(hidden.activeSelf);
		Play.Frames(40);
		Assert.True(temporary);
		Play.Frames(10);
		Assert.False(temporary);

		var textures = new[] { new Texture(), new Texture() };
		var renderers = new[] { new GameObject("A").AddComponent<Renderer>(), new GameObject("B").AddComponent<Renderer>() };
		var clothes = Make<RandomTexture>(r => { r.textures = textures; r.renderers = renderers; r.gameObject.AddComponent<Renderer>(); });
		// The listed renderers get one texture picked from the given set, the same one for both.
		Assert.Contains(renderers[0].material.mainTexture, textures);
		Assert.Same(renderers[0].material.mainTexture, renderers[1].material.mainTexture);
		clothes.ChangeClothesColor(Color.red, Color.blue);
		Assert.Equal(Color.red, clothes.renderer.material.GetColor("_Color1"));
		Assert.Equal(Color.blue, clothes.renderer.material.GetColor("_Color2"));

		var focus = new GameObject("Focus").AddComponent<Focus>();
		var tile = new GameObject("Tile");
		tile.SetActive(false);
		tile.transform.position = new Vector3(40, 0, 80);
		focus.GotoInstantly(tile.AddComponent<Tile>());
		Assert.Equal(new Vector3(40, 0, 80), focus.transform.position);
	}

	[Fact]
	public void ExtensionMethodsKeepTheirRules()
	{
		Play.Empty(1);
		var a = new GameObject("a").transform;
		var b = new GameObject("b").transform;
		var slots = new Transform[2];
		// Add fills a free slot and skips an element already present. Remove clears its slot
		// without shifting the rest, so [a, b] becomes [null, b].
		slots.Add(a);
		slots.Add(b);
		slots.Add(a);
		Assert.Equal(new[] { a, b }, slots);
		slots.Remove(a);
		Assert.Equal(new[] { null, b }, slots);
		Assert.Null(new Transform[0].Random());
		Assert.True(new[] { 1, 2 }.HasIndex(1));
		Assert.False(new[] { 1, 2 }.HasIndex(2));
		Assert.False(new[] { 1, 2 }.HasIndex(-1));
		var numbers = Enumerable.Range(0, 20).ToArray();
		Assert.Equal(numbers, numbers.Shuffle().OrderBy(n => n));
		Assert.Equal(numbers, numbers.OldShuffle().OrderBy(n => n));
		Assert.NotEqual(numbers, numbers.Shuffle());
		// The expected [2, 2] is the one value of [1, 2, 3, 2] that occurs more than once, listed
		// once per occurrence.
		Assert.Equal(new[] { 2, 2 }, new[] { 1, 2, 3, 2 }.Occurences(c => c > 1, n => n));
	}

	[Fact]
	public void ReferenceHelpersGetUniqueGuidsAndTheStackPopsAll()
	{
		Play.Empty(1);
		var helper = new GameObject("Helper").AddComponent<UnityReferenceHelper>();
		var other = new GameObject("Other").AddComponent<UnityReferenceHelper>();
		var copy = (UnityReferenceHelper)UnityEngine.Object.Instantiate(helper);
		Assert.Equal(32, helper.GetGUID().Length);
		// A copy made by Instantiate must get a GUID of its own rather than share the original's.
		Assert.Equal(3, new[] { helper, other, copy }.Select(h => h.GetGUID()).Distinct().Count());

		var stack = new LockFreeStack();
		var paths = new[] { new Path(), new Path(), new Path() };
		foreach (var p in paths) stack.Push(p);
		// PopAll returns the last path pushed as the head, linked through next in reverse push
		// order. It also empties the stack, so a second PopAll gives null.
		var head = stack.PopAll();
		Assert.Same(paths[2], head);
		Assert.Same(paths[1], head.next);
		Assert.Same(paths[0], head.next.next);
		Assert.Null(stack.PopAll());
	}
}
