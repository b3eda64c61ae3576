/*
 * Holds the danger, treasure and obstacle weights that Tile.Mood sums, and reads aggression from
 * MovementEnemy and life from Attackable on the same object.
 */
using UnityEngine;

public class Spawnable : MonoBehaviour {

	public float danger;
	public float treasure;
    public float obstacle;

	private MovementEnemy enemy;

    public bool Aggressive { get { return enemy  && enemy.Aggressive; } set { enemy.Aggressive = value; } }

	public void Awake()
	{	
		enemy = GetComponent<MovementEnemy>();
	}

    public bool WillAttack
    {
	    // Is false when there is no MovementEnemy.
	    get { return enemy ? enemy.Aggressive : false; }
    }

	public bool Alive{ get{ 
	        var att = GetComponent<Attackable>();
            return att && att.Alive;
	    } 
    }
}
