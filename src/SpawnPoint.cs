/*
 * Marks a place on a tile where TileGenerator may spawn a Spawnable of the chosen type. In the
 * editor it draws a wire sphere of radius 2 and renames the object after its type.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	public enum SpawnType{ Treasure, Monster, Deco, Obstacle, Dragon }
    public SpawnType type;

	/// <summary>
	/// Set by TileGenerator.Generate when something is spawned here; it stays null otherwise.
	/// </summary>
	internal Spawnable spawned;

	public void OnDrawGizmos () {
        // Dragon has no case, so it keeps the previous gizmo color and its current name.
        switch(type)
        {
            case SpawnType.Treasure: Gizmos.color = Color.yellow; Rename("Spawn Treasure"); break;
            case SpawnType.Monster: Gizmos.color = Color.red; Rename("Spawn Monster"); break;
            case SpawnType.Deco: Gizmos.color = Color.green; Rename("Spawn Deco"); break;
            case SpawnType.Obstacle: Gizmos.color = Color.magenta; Rename("Spawn Obstacle"); break;
        }

        Gizmos.DrawWireSphere(transform.position, 2);
	}

    void Rename(string name)
    {
        if (this.name == name)
            return;

        this.name = name;
    }

}
