/*
 * Tracks health for enemies and the agent. Health regenerates slowly while the character stands
 * still. While Fighting is on and a damageCallback is assigned, Update calls Fight, which spins
 * the arms, spawns particles and passes damage to the callback once per attackDelay. Damage and
 * Die spawn blood, play sounds and hand death to the MovementBase. ShowWeapon swaps the arms
 * between the poses recorded in Start and a fixed pose.
 */
using UnityEngine;
using Action = System.Action<float>;

/// <summary>
/// Represents something that can be "attacked"
/// Also provides shared functionalities between enemies and Agent like death, damage and weapon
/// </summary>
public class Attackable : MonoBehaviour
{
    /// <summary>
    /// Health is a float so that healing can build up in fractions. Start sets it to maxHealth, and
    /// Alive means health above zero.
    /// </summary>
    internal float health;

    public int maxHealth = 10;
    [Range(0, 1)]
    public float healRate = 0.2f;
    public bool canBleed = true;

    public AudioClip[] soundHurt, soundDeath;
    public Transform[] arms;
    public float attackDelay = 0.5f;

    /// <summary>
    /// The callback receives damage on each attack. Turning Fighting off clears it, so it must be
    /// assigned again for each fight.
    /// </summary>
    public Action damageCallback;

    private bool fighting;
    private float nextDustTime;
    private float nextAttackTime;
    public float damage = 1;

    public bool Fighting
    {
        get
        {
            return fighting;
        }
        set
        {
            SetFighting(value);
        }
    }

    /// <summary>
    /// Assigning the current value does nothing. Only the change to false clears the callback and
    /// resets the arms.
    /// </summary>
    private void SetFighting(bool value)
    {
        // return if nothing has changed
        if (fighting == value)
            return;
        fighting = value;

        if (!value)
        {
            damageCallback = null;
            RestoreArms();
        }
    }

    public bool Alive
    {
        get
        {
            return health > 0;
        }
    }

    public GameObject weapon;
    private Quaternion armLeftWeapon;
    private Quaternion armRightWeapon;
    /// <summary>
    /// Returns the position someone should attach a weapon, for example
    /// Can be either on the enemy or the agent
    /// </summary>
    public Transform AttachTarget
    {
        get
        {
            return movement ? movement.model : null;
        }
    }

    private MovementBase movement;

    public void Start()
    {
        if(weapon)
        {
            // The weapon poses are recorded only when a weapon is assigned, and this needs at
            // least two arms.
            armLeftWeapon = arms[0].localRotation;
            armRightWeapon = arms[1].localRotation;
        }

        movement = GetComponent<MovementBase>();
        health = maxHealth;
    }

    public void Update()
    {
        if (!Alive)
            return;

        // Healing happens only when there is no MovementBase or it reports not moving.
        if (!movement || !movement.IsMoving)
        {
            if (health < maxHealth)
                health += healRate * 0.5f * Time.deltaTime;
        }
        if (Fighting && damageCallback != null)
            Fight();
    }

    //called while we are in fighting mode
    void Fight()
    {
        
        for (int i = 0; i < arms.Length; i++)
        {
            var arm = arms[i];
            // Mathf.Lerp clamps t to 0..1, so arm 0 spins at 800 degrees per second and every
            // later arm at 1400.
            var speed = Mathf.Lerp(800, 1400, i);
            arm.Rotate(arm.right, speed * Time.deltaTime, Space.Self);
        }

        // This handles a nextAttackTime more than 10 seconds old, such as after a long idle. At
        // Time.time 30 with nextAttackTime 0, the first hit is moved to 30.5 instead of landing at
        // once.
        if (Time.time - 10 > nextAttackTime)
        {
            nextAttackTime = Time.time + attackDelay;
        }

        // After that, one hit lands per attackDelay. With 0.5 that is about two callbacks per
        // second, each carrying damage.
        if (Time.time > nextAttackTime)
        {
                nextAttackTime = Time.time + attackDelay;
            if(Random.value > 0.1f)
                ParticlesFight.SpawnSpark(transform.position + Vector3.up * 2, Random.Range(1, 3));
            if (damageCallback != null)
                damageCallback(damage);
        }

        // Dust and sparks run on their own random 0.3 to 1 second timer. The integer
        // Random.Range(1, 3) gives 1 or 2 particles.
        if (Time.time > nextDustTime)
        {
            nextDustTime = Time.time + Random.Range(0.3f, 1);
            if (Random.value > 0.1f)
                ParticlesFight.SpawnSpark(transform.position + Vector3.up * 2, Random.Range(1, 3));
            if(Random.value > 0.3f)
                ParticlesFight.SpawnDust(transform.position + Vector3.up * 2, 1);
        }
    }

    private void RestoreArms()
    {
        // Dead characters keep their last arm pose.
        if (!Alive)
            return;
        foreach (var arm in arms)
        {
            arm.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Apply some damage
    /// </summary>
    /// <param name="amount">The amount of damage to apply</param>
    public void Damage(float amount)
    {
        // can't take damage once dead
        if (amount <= 0f || health <= 0f)
            return;

        if (canBleed)
            ParticlesFight.SpawnBlood(transform.position + Vector3.up * 2, Random.Range(1, 3));
        
       
        // A MovementEnemy turns aggressive before the death check, so even a fatal hit sets it.
        var movement = GetComponent<MovementEnemy>();
        if (movement)
            movement.Aggressive = true;
        
        // The result is rounded, which drops fractional healing. For example, 9.6 - 1 = 8.6
        // becomes 9.
        health = Mathf.Round(health - amount);
        if (health <= 0)
        {
            Die();
            return;
        }

        // The hurt sound plays only on a hit the character survives.
        soundHurt.Play(transform.position);
    }

    /// <summary>
    /// Die does not change health itself. Random.Range(5, 10) gives 5 to 9 blood particles.
    /// </summary>
    public void Die()
    {
        if (canBleed)
            ParticlesFight.SpawnBlood(transform.position + Vector3.up * 2, Random.Range(5, 10));
        soundDeath.Play(transform.position);
        if (movement)
            movement.Die();
    }

    public void ShowWeapon(bool show)
    {
        if (!weapon)
            return;
		 
        weapon.SetActive(show);
        if (show)
        {
            arms[0].localRotation = armLeftWeapon;
            arms[1].localRotation = armRightWeapon;
            
        }
        else
        {
            // With the weapon hidden, both arms take the same fixed rotation.
            arms[0].localRotation = Quaternion.Euler(0, 180, 180);
            arms[1].localRotation = Quaternion.Euler(0, 180, 180);
           
        }
    }
}
