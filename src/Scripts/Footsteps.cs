/*
 * Plays a footstep clip each time accumulated movement passes stepDelay, never repeating the
 * previous clip when there is more than one.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
    public AudioClip[] footstepSounds;
    public AudioSource audi;
    int lastClipIndex;
    float stepCounter;
    public float stepDelay = .2f;

    public void RunSteps(CharacterController controller)
    {
        if (controller.velocity.magnitude > .1f)
        {
            // This accumulates distance, not time. At speed 2 and 60 fps, each frame adds about
            // 0.033, so the default 0.2 is passed after 7 frames.
            stepCounter += controller.velocity.magnitude * Time.deltaTime;
            if (stepCounter > stepDelay)
            {
                // Resetting to zero discards the overshoot, so steps are spaced slightly farther
                // apart than stepDelay.
                stepCounter = 0;
                int clipIndex = lastClipIndex;
                // With one clip the loop is skipped, and that clip repeats.
                while (clipIndex == lastClipIndex && footstepSounds.Length > 1)
                {
                    clipIndex = Random.Range(0, footstepSounds.Length);
                }

                lastClipIndex = clipIndex;
                audi.PlayOneShot(footstepSounds[clipIndex]);
            }
        }
    }
}
