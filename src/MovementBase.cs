/*
 * Base for characters that, each frame unless dead, steer an AIFollower toward a follow target,
 * play idle look-around motions and bob the model while moving. Subclasses start ShootSequence to
 * fire projectiles under a cooldown, and call Die to stop updates and spin the model.
 */
using UnityEngine;
using System.Collections;

public abstract class MovementBase : MonoBehaviour 
{
	public GameObject projectilePrefab;
	public Transform shootSource;

	public float shootSpeed = 5;
	public float shootCooldown = .5f;
	private float lastShotTime;

	protected AIFollower agent;

	protected Vector3 lastPos;
	protected float lastHopTime;
	protected bool hopping;

	public Transform model;
	public Transform head;

	private float nextLookAroundTime;
	protected Transform followTarget;
	protected CharacterController controller;
	public Tile Tile {get; protected set;}
	public bool IsMoving {get; private set;}
	public bool Dead {get; private set;}

	protected virtual void Awake ()
	{
		controller = GetComponent<CharacterController>();
		agent = GetComponent<AIFollower> ();
		transform.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);
	}

	protected virtual void Update ()
	{
		if(Dead) return;

		AIStuff();
		HandleMovement();
	}

	protected virtual void AIStuff ()
	{
		if(followTarget)
		{
			Follow(followTarget);
		}
		
		LookAround ();
	}

	protected void LookAround()
	{
		if(Time.time > nextLookAroundTime)
		{
			// A moving character looks straight ahead. A still one turns its body up to 60° either
			// way one time in ten. Otherwise a fresh roll above 0.3 tilts the head, and anything
			// lower tilts the model.
			nextLookAroundTime = Time.time + Random.Range(0.3f, 2);
			if(IsMoving)
			{
				LookStraight();
			}
			else if(Random.value < .1f)
				transform.Rotate(Vector3.up, Random.Range(-60, 60));

			else if(Random.value > .3f)
			{
				if(head)
				{
					head.localRotation = Quaternion.AngleAxis(Random.Range(-90f, 90f), Vector3.forward);
				}
			}
			else if(model)
			{
				model.localRotation = Quaternion.Euler (270, Random.Range(-30, 30), Random.Range(-45, 45));
			}
		}
	}

	protected void LookStraight ()
	{
		if(head)
		{
			head.localRotation = Quaternion.Euler(0, 0, 0);
		}
		if(model)
		{
			model.localRotation = Quaternion.Euler (270, 0, 0);
		}
	}

	protected IEnumerator ShootSequence(Vector3 dir, Tile tile)
	{
		if(Time.time < lastShotTime + shootCooldown)
			yield break;

		// The cooldown starts before the random delay, so calls made during the delay are
		// rejected.
		lastShotTime = Time.time;

		float wait = Time.time + Random.Range(0.01f, 0.4f);
		while(Time.time < wait)
			yield return null;

		dir += Random.insideUnitSphere * 0.2f;
		dir.Normalize();

		var go = (GameObject)Instantiate(projectilePrefab, shootSource.position, Quaternion.LookRotation(dir));
		// Fires along the jittered direction with a small lift; for example, shootSpeed 5 adds 0.5
		// upward.
		go.rigidbody.velocity = dir * shootSpeed + Vector3.up * shootSpeed / 10;
		go.GetComponent<Projectile>().tile = tile;

		// Shots by the active controlled character are always heard, while others play the sound
		// 35% of the time.
		if(MovementControl.activeControlled == this || Random.value > .65f)
		{
			CentralSound.Instance.samples.fireArrow.Play(transform.position);
		}
	}

	protected void Follow (Transform target)
	{
		// A null target stops the agent from moving.
		agent.canMove = target != null;
		agent.target = target;
	}

	protected void HandleMovement()
	{
		// The character counts as moving when it has moved more than 0.05 units since the last
		// frame. While moving, the model's world y toggles between 0.5 and 0 every 0.1 seconds.
		IsMoving = Vector3.Distance(lastPos, transform.position) > 0.05f;
		lastPos = transform.position;

		var localPos = model.position;

		if(IsMoving)
		{
			if(Time.time > lastHopTime + 0.1f)
			{
				lastHopTime = Time.time;

				hopping = !hopping;

				localPos.y = (hopping ? 0.5f : 0f);
			}
		}
		else{
			localPos.y = 0f;
		}

		model.position = localPos;
	}

	public virtual void Die()
	{
		Dead = true;
		StartCoroutine(DieSequence());
	}

	IEnumerator DieSequence ()
	{
		// Moves the body to the Effect layer, then lerps the model from its current rotation to a
		// random tumble over 0.5 to 1 seconds.
		gameObject.layer = LayerMask.NameToLayer("Effect");
		Quaternion startRot = model.localRotation;
		var target = Quaternion.Euler(360, Random.Range(-360, 360), Random.Range(-4, 5) * 180);
		float duration = Random.Range(0.5f, 1f);
		float done = Time.time + duration;
		
		while(Time.time < done)
		{
			float percent = 1f - (done - Time.time) / duration;
			
			model.localRotation = Quaternion.Lerp(startRot, target, percent);
			yield return null;
		}
	}
}
