/*
 * Central sound player that maps a SoundEffectTypes value to a clip and a volume, choosing
 * randomly among the variants for box moves and rotations.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {
    /// <summary>
    /// Set in Start, so calls made before this component's Start runs find it null.
    /// </summary>
    public static SoundEffects SE;

    public AudioSource audi;

    public AudioClip placeInBoxSound;
    public AudioClip confirmPlacementInBox;
    public AudioClip[] boxMoveSound;
    public AudioClip[] boxRotateSound;
    public AudioClip pickUpObject;
    public AudioClip setDownObject;
    public AudioClip doorOpen;
    public AudioClip doorClose;
    public AudioClip closeWindow;
    public AudioClip tapeUpBox;

    public AudioClip donateNoise;

    AudioClip clip;

	// Use this for initialization
	void Start () {
        SE = this;
	}
	
    public void PlaySoundEffect(SoundEffectTypes typeOfSound)
    {
        // PlayOneShot scales by this value: 1 by default, 2 for ConfirmPlacement and 0.8 for
        // Donate.
        float volume = 1;

        int i = 0;
        switch (typeOfSound)
        {
            case SoundEffectTypes.BoxMove:
                // The integer Random.Range excludes its upper bound, so the index runs from 0 to
                // Length-1.
                i = Random.Range(0, boxMoveSound.Length);
                clip = boxMoveSound[i];
                break;

            case SoundEffectTypes.BoxRotate:
                i = Random.Range(0, boxRotateSound.Length);
                clip = boxRotateSound[i];
                break;

            case SoundEffectTypes.CloseWindow:
                clip = closeWindow;
                break;

            case SoundEffectTypes.ConfirmPlacement:
                volume = 2;
                clip = confirmPlacementInBox;
                break;

            case SoundEffectTypes.Donate:
                volume = .8f;
                clip = donateNoise;
                break;

            case SoundEffectTypes.DoorOpen:
                clip = doorOpen;
                break;

            case SoundEffectTypes.DoorClose:
                clip = doorClose;
                break;

            case SoundEffectTypes.PickUp:
                clip = pickUpObject;
                break;

            case SoundEffectTypes.PlaceInBox:
                clip = placeInBoxSound;
                break;

            case SoundEffectTypes.SetDown:
                clip = setDownObject;
                break;

            case SoundEffectTypes.TapeUpBox:
                clip = tapeUpBox;
                break;
        }

        // An unassigned clip is skipped silently.
        if (clip != null)
            audi.PlayOneShot(clip, volume);

    }
}
