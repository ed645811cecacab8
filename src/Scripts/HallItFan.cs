/*
 * With empty hands, marks the window's fan as gone and shows the window if its sill is also clear,
 * then runs the base HallItAble interaction.
 */
using UnityEngine;

public class HallItFan : HallItAble
{
    public Window w;
    

    public override bool Interact()
    {
        if (GameManager.GAME.PLAYER.heldItem != null) return false;
        w.fanGone = true;
        if (w.sillClear)
            w.gameObject.SetActive(true);

        return base.Interact();
    }
}
