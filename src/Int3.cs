using UnityEngine;

namespace GGJ
{
	/// <summary>
	/// A whole-numbered position or offset on the map grid; one step is one tile.
	/// </summary>
	[System.Serializable]
	public struct Int3
	{
		public int x;
		public int y;
		public int z;

		public Int3(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 ToVector3
		{
			get { return new Vector3(x, y, z); }
		}

		/// <summary>
		/// The opposite offset, so the side of a neighbour that faces back.
		/// </summary>
		public Int3 Inverted
		{
			get { return new Int3(-x, -y, -z); }
		}

		/// <summary>
		/// Rounds each component to the nearest whole number.
		/// </summary>
		public static Int3 Get(Vector3 position)
		{
			return new Int3(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
		}

		public static Int3 operator +(Int3 a, Int3 b)
		{
			return new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static bool operator ==(Int3 a, Int3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Int3 a, Int3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Int3 && this == (Int3)obj;
		}

		public override int GetHashCode()
		{
			return x ^ (y << 10) ^ (z << 20);
		}
	}
}
