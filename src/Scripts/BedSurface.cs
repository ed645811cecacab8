/*
 * Locks the bed's haulable object while anything lies on it: canHaul is false and it moves to
 * layer 0. Once the surface empties, it is unlocked again with layer 8 and the HallIt tag.
 */
using UnityEngine;

public class BedSurface : Surface
{
    public HallItAble hallit;

    public override void AddStuff(Packable packable)
    {
        hallit.canHaul = false;
        hallit.gameObject.layer = 0;
        base.AddStuff(packable);
    }

    public override void AllFinished()
    {
        hallit.gameObject.tag = "HallIt";
        hallit.gameObject.layer = 8;
        hallit.canHaul = true;
        base.AllFinished();
    }
}
