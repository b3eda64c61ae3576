/*
 * When triggered, opens the gate if a living crew member carries an item whose name starts with
 * Key. The key is destroyed, the gate parts rotate open and nearby pathfinding is recalculated.
 */
using UnityEngine;
using System.Linq;

public class Gate : Trigger
{
	public Transform[] gates;
	public Vector3[] openRotations;
	public AudioClip[] unlock;
	public GameObject minimapIcon;

	public void Open()
	{
		unlock.Play(transform.position);

		for (int i = 0; i < gates.Length; i ++) 
		{
			// openRotations needs an entry for every gate part.
			gates[i].localRotation = Quaternion.Euler(openRotations[i]);
		}

		minimapIcon.SetActive(false);

		AstarPath.active.UpdateGraphs(new Bounds()
		{
			center = transform.position,
			size = new Vector3(20, 10, 20)
		});
	}

	protected override void Activate(MovementControl activator)
	{
		var controlled = MovementControl.crew.Where(c => c && !c.Dead && c.Carrying && c.Carrying.name.StartsWith("Key")).Random();
		if(!controlled)
		{
			return;
		}

		var key = controlled.DropItem();
		Debug.Log(key);
		if(key)
		{
			Destroy(key.gameObject);
			Open();
		}
	}

}
