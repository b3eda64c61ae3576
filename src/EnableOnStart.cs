/*
 * Activates every listed GameObject when this component starts.
 */
using UnityEngine;

public class EnableOnStart : MonoBehaviour {

	public GameObject[] targets;

	public void Start () {
		foreach(GameObject g in targets)
		{
			g.SetActive(true);
		}
	}
}
