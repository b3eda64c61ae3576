/*
 * Sequence helpers for random picks and shuffles, slot arrays of components, and grouping by
 * occurrence count. Also holds audio playback calls forwarded to CentralSound.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public static class ExtensionMethods 
{
	/// <summary>
	/// Stores obj in the first null or destroyed slot. If no slot is free, obj is dropped without
	/// notice.
	/// </summary>
	public static void Add<T> (this T[] objects, T obj) where T : Component
	{
		for (int i = 0; i < objects.Length; i ++) 
		{
			if(!objects[i])
			{
				objects[i] = obj;
				return;
			}
		}
	}

	public static void Remove<T> (this T[] objects, T obj) where T : Component
	{
		for (int i = 0; i < objects.Length; i ++) {
			if(objects[i] == obj)
			{
				objects[i] = null;
				return;
			}
		}
	}

	/// <summary>
	/// Returns default(T) for an empty sequence. The int overload of Range excludes its maximum, so
	/// every index can be picked.
	/// </summary>
	public static T Random<T>(this IEnumerable<T> objects)
	{
		var array = objects.ToArray();
		if(array.Length == 0)
			return default(T);

		int index = UnityEngine.Random.Range (0, array.Length);
		
		return array [index];
	}

	public static bool HasIndex<T>(this IEnumerable<T> objects, int index)
	{
		if(index < 0)
			return false;

		return objects.Count() > index;
	}

	public static IEnumerable<T> OldShuffle<T>(this IEnumerable<T> objects)
	{
		var list = objects.ToList();
		var shuffled = new List<T>(list.Count);

		while(list.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			shuffled.Add(list[index]);
			list.RemoveAt(index);
		}
		
		return shuffled;
	}

	public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> objects)
	{
		// copy array
		var array = objects.ToArray();
		int n = array.Length;

		while (n > 0) 
		{
			// Range receives n before the decrement, so k spans 0..n-1 and array[k] is swapped
			// into the shrinking tail. For example, n = 3 swaps index 2 with index 0, 1 or 2.
			int k = UnityEngine.Random.Range(0, n--);
			T tmp = array[n];
			array[n] = array[k];
			array[k] = tmp;
		}


		return array;
	}

	public static AudioSource Play(this AudioClip clip, Vector3 position)
	{
		return CentralSound.Instance.Play(clip, position);
	}

	public static AudioSource Play(this AudioClip[] clip, Vector3 position)
	{
		return CentralSound.Instance.Play(clip, position);
	}

	/// <summary>
	/// Keeps every element of each group whose size passes comparison. For example, c =&gt; c &gt;
	/// 1 returns only the items that share their property value with another item.
	/// </summary>
	public static IEnumerable<TElement> Occurences<TElement, TProperty>(this IEnumerable<TElement> objects, Func<int, bool> comparison, Func<TElement, TProperty> propertySelector)
	{
		return objects.GroupBy(propertySelector).Where(g => comparison(g.Count())).SelectMany(x => x);
	}
}
