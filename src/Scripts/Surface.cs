/*
 * Tracks the Packables resting on an object, holding each one at most once, and calls the
 * AllFinished hook for subclasses whenever a removal leaves the list empty. Start puts the object
 * on layer 11, which the Player's raycast treats as a set-down surface.
 */
using UnityEngine;
using System.Collections.Generic;

public class Surface : MonoBehaviour
{
    public List<Packable> stuffOnMe = new List<Packable>();

    void Start()
    {
        gameObject.layer = 11;
    }

    public virtual void AddStuff(Packable packable)
    {
        // The packable is told its surface even when it is already listed.
        packable.SetOnSurface(this);
        if (!stuffOnMe.Contains(packable))
            stuffOnMe.Add(packable);
    }

    public virtual void RemoveStuff(Packable packable)
    {
        if (stuffOnMe.Contains(packable))
            stuffOnMe.Remove(packable);

        // This also fires when the packable was not in the list but the list is empty.
        if (stuffOnMe.Count <= 0)
            AllFinished();
    }

    public virtual void AllFinished() { }
}
