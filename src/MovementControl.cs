/*
 * Drives the player crew. One member, kept in the shared static activeControlled, moves from
 * keyboard input taken relative to the camera, and every other member follows it as AI. The static
 * crew list and index are shared by all instances, so Awake, Die and NextCrewMember keep them in
 * step. Each frame the controlled member moves, checks whether it stepped onto a new tile
 * (generating one where none exists) and reads buttons. When a member dies it leaves the list, and
 * control passes on or the first scene reloads after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using GGJ;
using UnityEngine;

public class MovementControl : MovementBase
{
    /// <summary>
    /// Direction of the controlled member's last clear movement; it is static, so every crew member
    /// shoots along it.
    /// </summary>
    static Vector3 lastInputDir;
    Vector3 right;
    Vector3 forward;
    Vector3 moveDir;
    internal static List<MovementControl> crew = new List<MovementControl>();
    public static MovementControl activeControlled { get; private set; }
    static int crewIndex;
    static float lastCrewSwap;

    public Item Carrying { get; private set; }

    protected override void Awake()
    {
        // Static lists outlive a scene reload (F5 or game over), so entries whose objects were
        // destroyed are purged first.
        crew.RemoveAll(c => !c);
        base.Awake();
        Int3 pos = MapGenerator.Instance.Start.pos;
        // Random spread of up to 2 units, flattened to the ground, so members do not spawn on one
        // spot.
        Vector3 offset = (Random.insideUnitSphere * 2);
        offset.y = 0;
        transform.position = (pos.ToVector3 * Tile.size) + offset;
        InitializeAxis();

        // The first member to wake takes control, as does any member that wakes after the
        // controlled one is gone; later ones follow it.
        if(!activeControlled)
        {
            activeControlled = this;
            gameObject.layer = LayerMask.NameToLayer("Moving");
        }
        else
        {
            Follow(activeControlled.transform);
        }
        crew.Add(this);
    }

    private void InitializeAxis()
    {
        Transform cam = Camera.main.transform;
        forward = cam.forward;
        forward.y = 0;
        forward.Normalize();
        // Right lies in the ground plane: a forward of (0,0,1) crossed with down gives (1,0,0).
        right = Vector3.Cross(forward, Vector3.down);
    }

    protected override void Update()
    {
        base.Update();

        if (Dead) return;

        if(activeControlled == this)
        {
            MoveManually();
            CheckTile();
            CheckButtons();

            // Clears any follow target so path following does not fight the input.
            Follow(null);
        }
        else
        {
            AIStuff();
        }
    }
    protected override void AIStuff()
    {
        Follow(activeControlled.transform);
        LookAround();
    }
    public override void Die()
    {
        base.Die();

        miniMapMarker.SetActive(false);
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponent<CharacterController>().enabled = false;
        GetComponent<AIFollower>().enabled = false;
        GetComponent<Seeker>().enabled = false;

        // Removed before a successor is chosen, so NextCrewMember wraps only among living members.
        crew.Remove(this);

        if(activeControlled == this)
        {
            if (crew.Count >= 1)
                NextCrewMember();
            else
                Invoke("GameOver", 3);
        }

        DropItem();
    }

    private void GameOver()
    {
        Application.LoadLevel(0);
    }

    private void CheckButtons()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            foreach(MovementControl crewMember in crew)
            {
                // Each member runs its own shot, but all get lastInputDir and this controlled
                // member's Tile.
                crewMember.StartCoroutine(crewMember.ShootSequence(lastInputDir, Tile));
            }
        }
        if(Input.GetButtonDown("Fire2"))
        {
            // Swapping needs another member and a quarter second since the last swap.
            if(crew.Count > 1 && Time.time > lastCrewSwap + 0.25f)
            {
                NextCrewMember();
            }
        }
        if (Input.GetKeyDown(KeyCode.F5))
            Application.LoadLevel(0);
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    /// <summary>
    /// Wraps the index to 0 past the end. A living old member goes back to the "Player" layer and
    /// the new one takes "Moving" and stops following.
    /// </summary>
    private static void NextCrewMember()
    {
        lastCrewSwap = Time.time;
        crewIndex++;
        if(crewIndex > crew.Count - 1)
        {
            crewIndex = 0;
        }

        if (!activeControlled.Dead)
            activeControlled.gameObject.layer = LayerMask.NameToLayer("Player");

        activeControlled = crew[crewIndex];

        activeControlled.gameObject.layer = LayerMask.NameToLayer("Moving");
        activeControlled.Follow(null);
    }

    private void CheckTile()
    {
        Tile oldTile = Tile;

        Tile = Tile.GetAt(transform.position);

        // With no tile at this position one is generated; entering a different tile then updates
        // music and starts the reveal sequence.
        if(!Tile)
        {
            Tile = EnterNewTile(transform.position, oldTile);
        }

        if(Tile != oldTile && Tile)
        {
            if (MusicControl.Instance)
            {
                MusicControl.Instance.OnEnterTile(Tile);
            }
            StartCoroutine(NextTileSequence(oldTile, Tile)); 
        }
    }

    private static Tile EnterNewTile(Vector3 position, Tile oldTile)
    {
        Int3 pos = Tile.WorldToPos(position);

        return TileGenerator.Instance.Generate(pos);
    }

    IEnumerator NextTileSequence(Tile previous, Tile next)
    {
        next.gameObject.SetActive(true);
        // Uses the Tile field, which CheckTile has just set to next.
        Focus.Instance.Goto(Tile);

        float delay = Time.time + 0.5f;
        while (Time.time < delay)
        {
            yield return null;
        }
        
        yield break;
    }

    void MoveManually()
    {
        Vector3 move = right * Input.GetAxisRaw("Horizontal") + forward * Input.GetAxisRaw("Vertical");

        // Input accelerates moveDir, which is capped at length 1 and then decays. With
        // acceleration and decay at 10 and 50 fps, full input adds 0.2 and keeps 0.8, so m = (m +
        // 0.2) * 0.8 settles at 0.8, a speed of 8 at walkSpeed 10.
        moveDir += move * acceleration * Time.deltaTime;
        moveDir = Vector3.ClampMagnitude(moveDir, 1);
        moveDir *= (1 - decay * Time.deltaTime);

        // Facing and lastInputDir change only above half speed, so the drift while stopping keeps
        // the last facing.
        if (moveDir.magnitude > 0.5f)
        {
            lastInputDir = moveDir.normalized;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, moveDir.normalized, turnSpeed * Time.deltaTime, 100);
            transform.rotation = Quaternion.LookRotation(newDir);
        }

        controller.SimpleMove(moveDir * walkSpeed);
    }

    public void Take(Item item)
    {
        Carrying = item;
        item.carrier = this;
        item.transform.parent = transform;
        // Carried items sit four units above the member, and the weapon is hidden while carrying.
        item.transform.localPosition = Vector3.up * 4;
        GetComponent<Attackable>().ShowWeapon(false);
    }

    public Item DropItem()
    {
        Debug.Log(Carrying);
        // Returns null when nothing is carried; otherwise the item drops itself, the weapon shows
        // again, and the dropped item is returned.
        if (!Carrying) return null;
        Item item = Carrying;
        Debug.Log(Carrying);
        item.Drop();
        Debug.Log(Carrying);
        GetComponent<Attackable>().ShowWeapon(true);

        return item;
    }
    
    public GameObject miniMapMarker;

    public LayerMask clickMask;

    [Header("Movement")]
    public float walkSpeed = 10f;
    public float turnSpeed = 250;
    public float acceleration = 10f;
    public float decay = 10f;
}
