/*
 * Ray direction: up, down or both.
 */
namespace Pathfinding {
	public enum RayDirection {
		Up,
		Down,
		Both
	}
}
