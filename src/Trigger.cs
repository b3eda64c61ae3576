/*
 * Calls Activate only once, on the first trigger entry by a collider with MovementControl;
 * activated stays set, so later entries do nothing.
 */
using UnityEngine;

public abstract class Trigger : MonoBehaviour
{
    bool activated;

    public void OnTriggerEnter( Collider col )
    {
        if( activated )
            return;

        var control = col.GetComponent<MovementControl>();
        if(control)
        {
            activated = true;
            Activate(control);
        }
    }

    protected abstract void Activate(MovementControl activator);
}
