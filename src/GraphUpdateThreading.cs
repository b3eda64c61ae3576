/// <summary>
/// Threading modes that IUpdatableGraph.CanUpdateAsync returns: the Unity thread, a separate
/// thread, or a separate thread with initialization on the Unity thread.
/// </summary>
public enum GraphUpdateThreading {
	UnityThread,
	SeparateThread,
	SeparateAndUnityInit,
}
