/*
 * Graphs that take a GraphUpdateObject and report through CanUpdateAsync which
 * GraphUpdateThreading mode applies.
 */
namespace Pathfinding {
	public interface IUpdatableGraph {
		void UpdateArea(GraphUpdateObject o);
		void UpdateAreaInit(GraphUpdateObject o);
		GraphUpdateThreading CanUpdateAsync(GraphUpdateObject o);
	}
}
