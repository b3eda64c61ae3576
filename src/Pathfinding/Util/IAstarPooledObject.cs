/*
 * Pooled objects implement OnEnterPool, a hook for when they enter the pool.
 */
namespace Pathfinding.Util {
	public interface IAstarPooledObject {
		void OnEnterPool();
	}
}
