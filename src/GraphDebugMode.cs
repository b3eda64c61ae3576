/// <summary>
/// Seven modes for debug display of a graph, including areas, penalties, connections and tags.
/// </summary>
public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}
