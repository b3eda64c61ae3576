using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in: a fresh scene under a fixed seed, and frames.</summary>
static class Play
{
	public static void Empty(int seed)
	{
		Random.seed = seed;
		Engine.AddLevel(9, () => { });
		Engine.Load(9);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}
}
