/*
 * Destroys its object after delay seconds, or at once in the editor when immediatelyInEditor is
 * set.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour 
{
	public float delay = 2;
	public bool immediatelyInEditor;

	public void Start () 
	{
		if(immediatelyInEditor && Application.isEditor)
		{
			Destroy (gameObject);
		}
		else
		{
			Destroy (gameObject, delay);
		}
	}
}
