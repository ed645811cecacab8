/*
 * A shelf section that tells its Shelf when it gains an item and asks it to recheck every section
 * when this one empties.
 */
using UnityEngine;

public class SubShelf : Surface
{
    Shelf topShelf;

    public void Init(Shelf tops)
    {
        topShelf = tops;        
    }

    public override void AddStuff(Packable packable)
    {
        if(topShelf!=null)
            topShelf.UnCleared();

        base.AddStuff(packable);
    }

    public override void RemoveStuff(Packable packable)
    {
        base.RemoveStuff(packable);
    }

    public override void AllFinished()
    {
        // topShelf is set only by Init, which Shelf calls from its Start.
        topShelf.CheckAllShelves();
        base.AllFinished();
    }
}
