// Stand-in for the A* Pathfinding Project's types that the game's library fragments name.
namespace Pathfinding
{
	public class Path
	{
		public Path next;
	}

	public class GraphNode { }
	public class NavGraph { }
	public class Progress { }
	public class GraphUpdateObject { }
	public struct GraphHitInfo { }
	public struct Int3 { }
}

namespace Pathfinding.Util
{
	public struct Guid
	{
		System.Guid value;

		public static Guid NewGuid() { return new Guid { value = System.Guid.NewGuid() }; }
		public override string ToString() { return value.ToString("N"); }
	}
}

namespace Pathfinding.Serialization
{
	/// <summary>UnityReferenceHelper opens this namespace; nothing in it is called.</summary>
	internal class Namespace { }
}
