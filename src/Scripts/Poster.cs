/*
 * With empty hands, the player picks up the rolled poster's Packable and the flat poster is
 * hidden. Returning false lets the Player's checks continue.
 */
using UnityEngine;

public class Poster : Special
{
    public GameObject rolledVerion;
    

    public override bool Interact()
    {
        if (GameManager.GAME.PLAYER.heldItem == null)
        {
            GameManager.GAME.PLAYER.HoldObject(rolledVerion.GetComponentInParent<Packable>());
            gameObject.SetActive(false);
        }
        return false;
    }
}
