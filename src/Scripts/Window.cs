/*
 * The window can be closed only when its sill is clear, the fan is gone and the player's hands are
 * empty. Closing swaps the frame models, drops each outside sound to its set volume, deactivates
 * the first WindowSill found and plays the close sound.
 */
using UnityEngine;

public class Window : Special
{
    public bool sillClear;
    public bool fanGone;
    public OutsideSound[] outsideSounds;
    public GameObject openFrame;
    public GameObject closedFrame;
    bool closed = false;

    public override bool Interact()
    {
        if (sillClear && fanGone && !closed && GameManager.GAME.PLAYER.heldItem == null)
        {
            openFrame.SetActive(false);
            closedFrame.SetActive(true);
            for (int i = 0; i < outsideSounds.Length; i++)
            {
                outsideSounds[i].sound.volume = outsideSounds[i].shutWindowVolume;
            }
            FindObjectOfType<WindowSill>().gameObject.SetActive(false);
            // Layer 0 is outside every mask the Player's raycast uses, so the window can no longer
            // be targeted.
            gameObject.layer = 0;

            SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.CloseWindow);
        }
        return false;
    }
}

/// <summary>
/// Pairs an outside audio source with the volume it drops to once the window is shut.
/// </summary>
[System.Serializable]
public class OutsideSound
{
    public AudioSource sound;
    public float shutWindowVolume;
}
