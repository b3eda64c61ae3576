/*
 * Launches the coin upward with spin and keeps it from sinking below ground. Once it has nearly
 * stopped within 4 units of the active controlled character, it is collected for one point.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	public void Start () 
	{
		rigidbody.velocity = Vector3.up * Random.Range (26, 30) + (Random.insideUnitSphere * 2);
		rigidbody.AddTorque( Random.insideUnitSphere * 450);
	}

	public void Update () 
	{
		if(transform.position.y < 0)
		{
			transform.position = Ground(transform.position);
		}

		if(rigidbody.velocity.magnitude < 1 && Vector3.Distance(MovementControl.activeControlled.transform.position, transform.position) < 4)
		{
			Pickup();
		}
	}

	private void Pickup()
	{
		CentralSound.Instance.samples.coin.Play(transform.position);
		// Unity destroys the object only at the end of the frame, so the position read below is
		// still valid.
		Destroy(gameObject);

		ParticlesFight.SpawnBling(transform.position + Vector3.up * 2, 1);

		Score.Instance.amount ++;
	}

	private Vector3 Ground(Vector3 position)
	{
		position.y = 0;
		return position;
	}

}
