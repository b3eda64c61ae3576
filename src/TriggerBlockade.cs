/*
 * A Trigger that, when activated, makes the occupant of each linked SpawnPoint aggressive,
 * skipping missing or empty links. In the editor it draws red lines to the linked points.
 */
using UnityEngine;

public class TriggerBlockade : Trigger
{
    public SpawnPoint[] linkedSpawnpoints;

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if(linkedSpawnpoints != null)
        {
            foreach (var spawn in linkedSpawnpoints)
            {
                if(!spawn) continue;

                Gizmos.DrawLine(transform.position, spawn.transform.position);
            }
        }
    }

    protected override void Activate(MovementControl activator)
    {
        foreach (var spawn in linkedSpawnpoints)
        {
            if(!spawn) continue;
            if(!spawn.spawned) continue;

            // This goes through Spawnable.Aggressive, which sets MovementEnemy.Aggressive.
            spawn.spawned.Aggressive = true;
        }
    }

}
