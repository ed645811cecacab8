/*
 * Ties an amp surface to the haulable object under it and to a music player. Placing anything here
 * stops hallit from being hauled and clears both tags, and the item named Globals.oggPlayerName
 * also resumes playback and enables the player's UI control. Once RemoveStuff empties the list,
 * the base class calls AllFinished, which restores hauling, layer 8 and the HallIt tag.
 */
using UnityEngine;

public class Amp : Surface
{
    public HallItAble hallit;
    public OggPlayer player;

	// Use this for initialization
	void Start () {
        // Layer 11 is the layer the Player's raycast treats as a surface for setting a held item
        // down.
        gameObject.layer = 11;
	}
	
    public override void AddStuff(Packable packable)
    {
        if(packable.gameObject.name == Globals.oggPlayerName)
        {
            player.Resume();
            GameManager.GAME.UI.canUseOggPlayer = true;
        }
        hallit.canHaul = false;
        hallit.gameObject.tag = "Untagged";
        gameObject.tag = "Untagged";
        base.AddStuff(packable);
    }

    public override void RemoveStuff(Packable packable)
    {
        if (packable.gameObject.name == Globals.oggPlayerName)
        {   
            player.TurnOff();
            GameManager.GAME.UI.canUseOggPlayer = false;
        }
        base.RemoveStuff(packable);
    }

    public override void AllFinished()
    {
        hallit.canHaul = true;
        hallit.gameObject.layer = 8;
        hallit.gameObject.tag = "HallIt";
        base.AllFinished();
    }
}
