/*
 * When the active controlled character comes within 2 units of a loose item, a random living crew
 * member with free hands picks it up. A dropped item goes back to the floor.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class Item : MonoBehaviour 
{
	internal MovementControl carrier;
	public GameObject minimapIcon;
	public bool lyingAround = true;

	/// <summary>
	/// No yield comes before yield break, so the whole sequence runs inside the StartCoroutine
	/// call.
	/// </summary>
	private IEnumerator PickupSequence(MovementControl person)
	{
		var possessable = GetComponent<Possessable>();
		if(possessable)
		{
			possessable.Taken();
		}

		CentralSound.Instance.samples.pickup.Play(transform.position);
		ParticlesFight.SpawnBling(transform.position + Vector3.up, 10);
		minimapIcon.SetActive(false);

		person.Take(this);

		GetComponent<Rotator>().enabled = false;
		yield break;
	}

	public void Update () 
	{
		if(lyingAround && !carrier)
		{
			if(Vector3.Distance(MovementControl.activeControlled.transform.position, transform.position) < 2)
			{
				var target = MovementControl.crew.Where(p => p && !p.Dead && !p.Carrying).Random();
				if(target)
				{
					StartCoroutine(PickupSequence(target));
				}
			}
		}
	}

	private Vector3 Floor (Vector3 position)
	{
		position.y = 0;
		return position;
	}

	public void Drop ()
	{
		carrier = null;
		lyingAround = true;
		minimapIcon.SetActive(true);
		transform.parent = null;

		// Carrier and parent are cleared first, so the item lies loose at height 0 and Update can
		// hand it out again.
		transform.position = Floor(transform.position);

		GetComponent<Rotator>().enabled = true;
	}
}
