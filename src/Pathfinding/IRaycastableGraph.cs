/*
 * Graphs that support a line cast between two points. The overloads add a starting node hint, a
 * hit result as output and a node list named trace.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	public interface IRaycastableGraph {
		bool Linecast(Vector3 start, Vector3 end);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}
}
