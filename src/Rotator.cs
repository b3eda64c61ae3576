/*
 * Each frame rotates every target by angles degrees per second, by default 360 about Y.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    public Transform[] targets;
	public Vector3 angles = new Vector3 (0, 360, 0);

	public void Update () {
	    foreach( var t in targets ) 
		    t.Rotate (angles*Time.deltaTime);
	}


}
