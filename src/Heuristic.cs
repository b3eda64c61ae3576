/** Determines how the heuristic cost is calculated. */
public enum Heuristic {
	/// <summary>
	/// Manhattan is value 0, so an unset field uses it.
	/// </summary>
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	None
}
