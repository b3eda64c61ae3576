/*
 * Turns the object toward the AudioListener every frame, or away from it when faceAway is set. All
 * instances share one cached listener transform.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour 
{
	public bool faceAway;
	private static Transform lookTarget;

	public void LateUpdate () 
	{
		if(!lookTarget)
		{
			AudioListener listener = FindObjectOfType<AudioListener>();
			if(!listener) return;

			lookTarget = listener.transform;
		}

		transform.LookAt(lookTarget.position);
		
		if(faceAway)
		{
			transform.Rotate(0,180,0, Space.Self);
		}
	}
}
