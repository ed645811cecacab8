/*
 * Each interaction flips between the open and closed blinds models and plays the matching clip if
 * one is assigned. Returning false lets the Player's action handling continue to its other checks.
 */
using UnityEngine;

public class Blinds : Special
{
    public GameObject blindsOpen;
    public GameObject blindsClosed;
    public AudioClip openSound;
    public AudioClip closeSound;
    bool open = false;

    public override bool Interact()
    {
        open = !open;
        blindsOpen.SetActive(open);
        blindsClosed.SetActive(!open);

        AudioClip c = open?openSound:closeSound;

        if (c != null)
        {
            SoundEffects.SE.audi.PlayOneShot(c);
        }
        
        return false;
    }
}
