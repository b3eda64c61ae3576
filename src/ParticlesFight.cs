/*
 * Static helpers move one of four particle systems, set on the most recently awakened instance, to
 * a position and emit a number of particles there, 1 by default.
 */
using UnityEngine;

public class ParticlesFight : MonoBehaviour
{
    private static ParticlesFight Instance;
    public ParticleSystem systemDust;
    public ParticleSystem systemSparks;
    public ParticleSystem systemBlood;
    public ParticleSystem systemBling;

    public void Awake()
    {
        Instance = this;
    }

    public static void SpawnDust(Vector3 pos, int amount = 1)
    {
        SpawnParticle(Instance.systemDust, pos, amount);
    }

    public static void SpawnSpark(Vector3 pos, int amount = 1)
    {
        SpawnParticle(Instance.systemSparks, pos, amount);
    }

    public static void SpawnBlood(Vector3 pos, int amount = 1)
    {
        SpawnParticle(Instance.systemBlood, pos, amount);
    }

    public static void SpawnBling(Vector3 pos, int amount = 1)
    {
        SpawnParticle(Instance.systemBling, pos, amount);
    }

    private static void SpawnParticle(ParticleSystem ps,  Vector3 pos, int amount = 1)
    {
        // The system is shared, so it is moved before each emit to place the burst at pos.
        ps.transform.position = pos;
        ps.Emit(amount);
    }
}
