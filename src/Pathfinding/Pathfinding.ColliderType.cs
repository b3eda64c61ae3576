using UnityEngine;
namespace Pathfinding {
	/** Determines collider type for e.g the #Pathfinding.RecastGraph. \astarpro */
	public enum ColliderType {
		/// <summary>
		/// Sphere is value 0, the default for an unset field.
		/// </summary>
		Sphere,
		Capsule,
		Ray
	}
}
