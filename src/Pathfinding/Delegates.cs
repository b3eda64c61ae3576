/*
 * Delegate signatures for callbacks about paths, nodes, graphs, scans and scan progress. The two
 * in the Pathfinding namespace take a node, and the cancelable one returns a bool;
 * INavmesh.GetNodes takes that one.
 */
using UnityEngine;

public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);

public delegate void NodeDelegate(Pathfinding.GraphNode node);

public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);

public delegate void OnPathDelegate(Pathfinding.Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Pathfinding.Progress progress);

public delegate void OnVoidDelegate();

namespace Pathfinding {
	public delegate void GraphNodeDelegate(GraphNode node);

	public delegate bool GraphNodeDelegateCancelable(GraphNode node);
}
