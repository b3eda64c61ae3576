/*
 * Flag set of path data kinds; Nodes and Vector each combine a strict and a plain bit, and All
 * (-1) sets every bit.
 */
namespace Pathfinding {
	[System.Flags]
	public enum ModifierData {
		All = -1,
		StrictNodePath = 1 << 0,
		NodePath = 1 << 1,
		StrictVectorPath = 1 << 2,
		VectorPath = 1 << 3,
		Original = 1 << 4,
		None = 0,
		Nodes = NodePath | StrictNodePath,
		Vector = VectorPath | StrictVectorPath
	}
}
