/*
 * Swaps the closed door object for the open one and plays the door-open sound.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    public GameObject doorA, doorB;

    public void OpenUp()
    {
        doorA.SetActive(false);
        doorB.SetActive(true);

        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.DoorOpen);
    }
}
