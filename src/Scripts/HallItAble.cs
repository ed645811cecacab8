/*
 * Interactables that can be hauled out of the scene. A haul plays an optional sound, hides related
 * objects, reports to GameManager's hall counter and deactivates the object. HallItAbleBoxes also
 * counts box hauls and, on reaching maxBoxes, marks the donation bag's boxes as gone and tries to
 * unlock the bags.
 */
using UnityEngine;

public class HallItAble : Special
{
    public GameObject[] stuffToDisable;
    public AudioClip haulSound;

    public bool canHaul;

    /// <summary>
    /// Does nothing while the player holds an item, and returns false in every case.
    /// </summary>
    public override bool Interact()
    {
        if (GameManager.GAME.PLAYER.heldItem != null) return false;

        if(canHaul)
        {
            if(haulSound != null)
            {
                SoundEffects.SE.audi.PlayOneShot(haulSound, 0.7f);
            }


            for (int i = 0; i < stuffToDisable.Length; i++)
            {
                stuffToDisable[i].SetActive(false);
            }
            GameManager.GAME.MoveObjectToHall();
            gameObject.SetActive(false);
        }
        return false;
    }
}

public class HallItAbleBoxes : HallItAble
{

    /// <summary>
    /// The counter is static, so it is shared by all boxes and kept across scene loads.
    /// </summary>
    public static int totalHalledBoxes = 0;
    public const int maxBoxes = 3;

    HallDonateBag donateBag;

    private void Start()
    {
        donateBag = GameObject.FindObjectOfType<HallDonateBag>();
    }

    public override bool Interact()
    {
        if (GameManager.GAME.PLAYER.heldItem != null) return false;
        // Counts every empty-handed interaction before base.Interact checks canHaul.
        totalHalledBoxes++;
        if (totalHalledBoxes >= maxBoxes)
        {
            donateBag.allBoxesGone = true;
            donateBag.CanHall();
        }
        return base.Interact();
    }
}
