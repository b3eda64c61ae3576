/*
 * At Start records enemies within their own attention range of this object; Taken makes each one
 * still alive aggressive, which spreads anger further.
 */
using System.Linq;
using UnityEngine;

public class Possessable : MonoBehaviour
{
    internal MovementEnemy[] owners;

    public void Start()
    {
        owners = FindObjectsOfType<MovementEnemy>().Where(e => 
        Vector3.Distance(e.transform.position, transform.position) < e.attentionRange).ToArray();
    }

    public void Taken()
    {
        foreach (MovementEnemy enemy in owners)
        {
            if (!enemy || enemy.Dead) continue;
            enemy.Aggressive = true;
        }
    }
}
