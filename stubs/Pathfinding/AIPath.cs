// Stand-in for the A* Pathfinding Project's AIPath, Seeker and AstarPath: no graph and no search;
// a follower steers straight at its target on the ground plane.
using UnityEngine;

namespace Pathfinding
{
	public class AIPath : MonoBehaviour
	{
		public Transform target;
		public bool canMove = true;
		public float speed = 3;
		public float turningSpeed = 5;
		public float endReachedDistance = 0.2f;

		protected Transform tr;
		protected CharacterController controller;
		protected MonoBehaviour navController;
		protected Vector3 targetDirection;
		bool reached;

		protected virtual void Awake()
		{
			tr = transform;
			controller = GetComponent<CharacterController>();
		}

		/// <summary>Until there is a target, the body keeps the heading it starts with.</summary>
		public void Start()
		{
			targetDirection = tr.forward;
		}

		/// <summary>speed units a second toward the target; zero without one or within endReachedDistance of it.</summary>
		protected Vector3 CalculateVelocity(Vector3 position)
		{
			if (!target) return Vector3.zero;
			Vector3 dir = target.position - position;
			dir.y = 0;
			if (dir.magnitude <= endReachedDistance)
			{
				if (!reached) OnTargetReached();
				reached = true;
				return Vector3.zero;
			}
			reached = false;
			targetDirection = dir;
			return dir.normalized * speed;
		}

		protected void RotateTowards(Vector3 direction)
		{
			direction.y = 0;
			if (direction.sqrMagnitude < 1e-6f) return;
			tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.LookRotation(direction), turningSpeed * Time.deltaTime);
		}

		public virtual void OnTargetReached() { }
		public virtual Vector3 GetFeetPosition() { return tr.position; }
	}
}

public class Seeker : MonoBehaviour { }

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public void Awake()
	{
		active = this;
	}

	/// <summary>There is no graph here to rescan.</summary>
	public void UpdateGraphs(Bounds bounds) { }
}
