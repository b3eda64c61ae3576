/*
 * Moves a physics projectile and, each frame, casts a ray ahead whose length grows with speed. On
 * a hit it sticks to the nearest object, stops its physics and damages each Attackable among the
 * hits. It removes itself below y = -0.5, after its stuck target dies, after a hit without any
 * Attackable, or when it is off its own tile and that tile is inactive.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public LayerMask layerMask;
    public Tile tile;

    private Attackable stuck;
    public float damage = 1;

	public void Update () {

	    // Destroy takes effect after this frame, so the sound below still reads a valid position;
	    // return skips the rest.
	    if (transform.position.y < -0.5f)
	    {
	        Destroy(gameObject);
	        if (Random.value > 0.6f)
	            CentralSound.Instance.samples.arrowHit.Play(transform.position);
	        return;
	    }

	    if (stuck && !stuck.Alive)
	        Destroy(gameObject, Random.Range(2f, 5f));

	    //ray from last position to new position
	    float distance = rigidbody.velocity.magnitude / 30f;
	    // Ray length is speed / 30: at 15 units/s it is 0.5, and below 3 units/s (0.1) no ray is
	    // cast.
	    if (distance > 0.1f)
	    {
	        Debug.DrawRay(transform.position, transform.forward * distance);
	        var hits = Physics.RaycastAll(transform.position, transform.forward, distance, layerMask);
	        // RaycastAll does not order its hits, so they are sorted to make hits[0] the nearest.
	        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

	        //apply collision - stop
	        if (hits.Length > 0)
	        {
	            // The velocity is zeroed below, so no ray is cast again and the arrow hits and deals
	            // damage only once.
	            transform.parent = hits[0].transform;
	            transform.position = hits[0].point;

	            stuck = transform.parent.GetComponent<Attackable>();
	            // An Attackable with an AttachTarget takes the arrow there instead of on the hit
	            // transform.
	            if (stuck && stuck.AttachTarget)
	                transform.parent = stuck.AttachTarget;

	            rigidbody.velocity = Vector3.zero;
	            rigidbody.isKinematic = true;

	            if (Random.value > 0.6f)
	                CentralSound.Instance.samples.arrowHit.Play(transform.position);

	            Attackable hitTarget = null;
	            // Every Attackable along the ray takes damage, not just the first one.
	            foreach (var hit in hits)
	            {
	                var attackable = hit.transform.GetComponent<Attackable>();
	                if (attackable)
	                {
	                    hitTarget = attackable;
	                    hitTarget.Damage(damage);
	                }
	            }

	            // A hit with no Attackable leaves the arrow visible for 0.5 seconds.
	            if (!hitTarget)
	                Destroy(gameObject, 0.5f);
	        }
	    }

	    var currentTile = Tile.GetAt(transform.position);
	    // Removes the arrow once it is on a different tile and its own tile is inactive.
	    if (currentTile != tile && !tile.gameObject.activeInHierarchy)
	        Destroy(gameObject);
	}
}
