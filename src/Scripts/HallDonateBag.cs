/*
 * Unlocks the donation bags for hauling only once both flags are true, by tagging each bag HallIt
 * and setting its canHaul. A call made while either flag is false does nothing.
 */
using UnityEngine;

public class HallDonateBag : MonoBehaviour
{
    public HallItAble[] bags;
    public bool allPackablesCleared;
    public bool allBoxesGone;

    public void CanHall()
    {
        if (allPackablesCleared && allBoxesGone)
        {
            for(int i = 0; i < bags.Length; i++)
            {
                bags[i].gameObject.tag = "HallIt";
                bags[i].canHaul = true;
            }
        }
    }


}
