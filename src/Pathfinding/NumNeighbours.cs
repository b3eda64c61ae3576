/*
 * Choice of four or eight neighbours.
 */
namespace Pathfinding {
	public enum NumNeighbours {
		Four,
		Eight
	}
}
