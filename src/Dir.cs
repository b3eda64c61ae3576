using GGJ;

/// <summary>
/// One side of a tile: the offset to the neighbour it leads to, and whether it is open (walkable) or
/// closed for good (notWalkable). A side that is neither is still undecided.
/// </summary>
[System.Serializable]
public class Dir
{
	public static readonly Int3 Left = new Int3(-1, 0, 0);
	public static readonly Int3 Right = new Int3(1, 0, 0);
	public static readonly Int3 Up = new Int3(0, 0, 1);
	public static readonly Int3 Down = new Int3(0, 0, -1);

	public Int3 offset;
	public bool walkable;
	public bool notWalkable;

	public Dir(Int3 offset, bool walkable, bool notWalkable)
	{
		this.offset = offset;
		this.walkable = walkable;
		this.notWalkable = notWalkable;
	}
}
