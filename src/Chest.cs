/*
 * Opens once when the active controlled character comes within 2 units. It marks any Possessable
 * as taken, plays a sound and swings the lid open. It then spawns one coin every 0.05 seconds and
 * destroys the chest 0.85 seconds after the last coin.
 */
using UnityEngine;
using System.Collections;

public class Chest : MonoBehaviour {
   
    public Coin coinPrefab;
    int coinCount;

	public Transform lid;

    public void Awake()
    {
		// The integer range gives 5 to 14 coins.
		coinCount = Random.Range(5, 15);
    }

    IEnumerator OpenSequence()
    {
        var possessable = GetComponent<Possessable>();
        if (possessable)
            possessable.Taken();

		CentralSound.Instance.samples.openChest.Play(transform.position);
		lid.transform.localRotation = Quaternion.Euler(0, 130, -90);
        while (coinCount > 0)
        {
			// There is at least a 0.05 second wait per coin, so 10 coins take about half a second.
			var next = Time.time + 0.05f;
			while(Time.time < next)
				yield return null;
			Instantiate(coinPrefab, transform.position, Quaternion.Euler(Random.insideUnitSphere*360));
            coinCount--;
        }

		Destroy(gameObject, 0.85f);
    }

    private bool closed = true;
	
	public void Update () {

        if (!closed) return;

        // MovementControl.activeControlled must be set, or this line throws.
        if(Vector3.Distance(MovementControl.activeControlled.transform.position, transform.position) < 2)
        {
            StartCoroutine(OpenSequence());
            // Clearing closed stops Update from starting the coroutine again.
            closed = false;
        }

    }
}
