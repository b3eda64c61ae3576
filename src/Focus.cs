/*
 * Glides this singleton object across the ground plane toward a chosen Tile. It snaps straight to
 * the tile on the first Goto or when GotoInstantly is called.
 */
using UnityEngine;

public class Focus : MonoBehaviour 
{
	public static Focus Instance;

	private Tile current;
	private float velocityX;
	private float velocityZ;

	public void Awake () 
	{
		Instance = this;
	}

	public void Update () 
	{
		if(!current)
			return;

		var target = current.transform.position;
		// Starting from zero keeps y at 0, while x and z damp toward the tile with a smooth time
		// of 0.6 seconds.
		var newPos = Vector3.zero;
		newPos.x = Mathf.SmoothDamp(transform.position.x, target.x, ref velocityX, 0.6f);
		newPos.z = Mathf.SmoothDamp(transform.position.z, target.z, ref velocityZ, 0.6f);

		transform.position = newPos;
	}

	public void Goto(Tile tile)
	{
		if(!current)
		{
			transform.position = tile.transform.position;
			current = tile;
		}
		else
			current = tile;
	}

	public void GotoInstantly(Tile tile)
	{
		transform.position = tile.transform.position;
		current = tile;
	}
}
