/*
 * Runs enemy AI: each enemy looks for the nearest living crew member inside its attention range,
 * then chases and fights it when aggressive, or only turns toward it otherwise. Without a target
 * it looks around and, after a delay, walks back to its spawn point. Becoming aggressive stretches
 * the attention range to cover the controlled member, spreads anger to nearby calm enemies and
 * tells the music a pursuit started. Losing every target while aggressive, or dying, asks the
 * music to stop it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MovementEnemy : MovementBase
{
    float turnSpeed;
    float returnToStartTime;
    public bool aggressive;
    internal Attackable target;
    internal SpawnPoint start;

    public bool Aggressive
    {
        get{ return aggressive;}

        set
        {
            // Setting true runs Anger before the flag is written, because Anger returns early once
            // aggressive is set; setting false only clears the flag.
            if (aggressive == value) return;
            if(value)
                Anger();
            aggressive = value;
        }
    }

    private void Anger()
    {
        if (aggressive) return;

        anger.Play(transform.position);

        aggressive = true;
        target = MovementControl.activeControlled.GetComponent<Attackable>();
        if(MusicControl.Instance)
        {
            MusicControl.Instance.StartedPursuit();
        }
        // Range becomes the current distance plus 5, so 12 becomes 17 and the range check in
        // AIStuff does not drop the new target at once.
        attentionRange = Vector3.Distance(transform.position, target.transform.position) + 5;

        // Reaches enemies within twice their own attention range. Since aggressive is already true
        // here, the recursive Anger calls never come back to this enemy.
        IEnumerable<MovementEnemy> enemies =
            FindObjectsOfType<MovementEnemy>().Where(enemy =>
                Vector3.Distance(enemy.transform.position, transform.position) < enemy.attentionRange * 2);
        
        foreach (MovementEnemy otherEnemy in enemies)
        {
            if (!otherEnemy || 
                otherEnemy == this ||
                otherEnemy.Dead || 
                otherEnemy.aggressive )
            {                
                continue;
            }
            otherEnemy.Anger();
            target = MovementControl.activeControlled.GetComponent<Attackable>();
            attentionRange = Vector3.Distance(transform.position, target.transform.position) + 5;

        }
    }

    public float attentionRange = 10;
    public float returnToStartDelay = 1.5f;
    public float attackRange = 2f;
    public AudioClip[] anger;

    protected override void Awake()
    {
        base.Awake();
        turnSpeed = GetComponent<AIFollower>().turningSpeed;
    }

    public void Start()
    {
        // Enemies placed already aggressive play the anger sound at start with a 35% chance.
        if (aggressive && Random.value < .35f)
        {
            anger.Play(transform.position);
        }
    }

    protected override void AIStuff()
    {
        // Replaces a dead or missing target first, so below the target is either alive or null.
        LostTargetCheck();

        if(target)
        {
            // The return to spawn starts returnToStartDelay after the last frame with a target.
            returnToStartTime = Time.time + returnToStartDelay;
            float distance = Vector3.Distance(target.transform.position, transform.position);
            if(distance > attentionRange)
            {
                // A target that left the range is dropped, and another crew member still inside it
                // may be picked.
                target = null;
                LostTargetCheck();

                return;
            }
            if (aggressive)
                Attack(distance);
            else
                LookAt(target.transform);
        }
        else
        {
            if (!IsMoving)
                LookAround();
            // Walks to the spawn point until within 1 unit, then stops following.
            if(start && Time.time > returnToStartTime)
            {
                float distanceToStart = Vector3.Distance(start.transform.position, transform.position);
                if(distanceToStart > 1)
                    Follow(start.transform);
                else
                    Follow(null);
            }
        }
    }

    private void LostTargetCheck()
    {
        if (target && target.Alive)
        {
            return;
        }
        target = null;
        Follow(null);
        GetComponent<Attackable>().Fighting = false;

        TargetPlayer();
        if (!target)
        {
            // Pursuit music is asked to stop only if this enemy was aggressive.
            if(aggressive && MusicControl.Instance)
            {
                MusicControl.Instance.StoppedPursuit();
            }
        }
    }

    void Attack(float distance)
    {
        Attackable me = GetComponent<Attackable>();

        if(target == null || target.Alive == false)
        {
            LostTargetCheck();
            Debug.LogWarning("uh oh...");
            return;
        }
        // Chases until within attackRange, then stands and fights with DamageTarget as
        // Attackable's damage callback.
        if(distance > attackRange)
        {
            Follow(target.transform);
            me.Fighting = false;
        }
        else
        {
            Follow(null);
            me.Fighting = true;
            me.damageCallback = DamageTarget;
        }
    }

    void DamageTarget(float amount)
    {
        if (!target) return;
        target.Damage(amount);
        // Rechecks right after the hit, so a target it kills is replaced at once.
        LostTargetCheck();
    }

    private void TargetPlayer()
    {
        Transform targetTr = null;
        // Starts at 100, so a member 100 or more units away is never picked even with a larger
        // range. With members at 4 and 7 and range 10, the one at 4 wins; on a tie the earlier
        // member in the list stays.
        float closest = 100f;
        foreach (MovementControl crew in MovementControl.crew)
        {
            if (crew.Dead)
                continue;
            float distance = Vector3.Distance(crew.transform.position, transform.position);
            if (distance > attentionRange)
                continue;
            if (distance >= closest)
                continue;
            closest = distance;
            targetTr = crew.transform;
        }
        target = targetTr ? targetTr.GetComponent<Attackable>() : null;
    }

    public override void Die()
    {
        base.Die();

        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<CharacterController>().enabled = false;
        GetComponent<AIFollower>().enabled = false;
        GetComponent<Seeker>().enabled = false;
        if (MusicControl.Instance)
        {
            MusicControl.Instance.StoppedPursuit();
        }
    }

    void LookAt(Transform t)
    {
        LookStraight();
        Vector3 dir = t.position - transform.position;
        // Shrinks the height difference to a fifth so the enemy tilts only slightly toward targets
        // above or below.
        dir.y /= 5;
        Vector3 newDir = Vector3.RotateTowards(transform.forward, dir, turnSpeed * Time.deltaTime, 1000);
        transform.rotation = Quaternion.LookRotation(newDir);


    }

}
