/*
 * Navmesh graphs hand out their nodes through a cancelable per-node callback.
 */
namespace Pathfinding {
	public interface INavmesh {
		void GetNodes(GraphNodeDelegateCancelable del);
	}
}
