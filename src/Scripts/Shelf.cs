/*
 * Hands each SubShelf a back-reference at Start. Sub-shelves report additions through UnCleared
 * and emptying through CheckAllShelves, so the shelf's haulable object is haulable only when every
 * sub-shelf is empty.
 */
using UnityEngine;

public class Shelf : MonoBehaviour
{
    public SubShelf[] allSubs;
    public HallItAble hallit;

    void Start ()
    {
	    for(int i = 0; i < allSubs.Length; i++)
        {
            allSubs[i].Init(this);
        }
	}

    public void CheckAllShelves()
    {
        for (int i = 0; i < allSubs.Length; i++)
        {
            // Stops at the first sub-shelf that still holds an item.
            if (allSubs[i].stuffOnMe.Count > 0)
                return;
        }
        AllCleared();
    }

    public void UnCleared()
    {
        hallit.canHaul = false;
        hallit.gameObject.layer = 0;
    }
    void AllCleared()
    {
        hallit.canHaul = true;
        hallit.gameObject.layer = 8;
    }
    
}
