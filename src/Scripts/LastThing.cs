/*
 * Final pickup. The first interaction attaches it to the player's hold spot and swaps the door
 * objects. It also plays the door-close sound and the final song, adds CreditsLooker to the player
 * camera and scales walk speed by walkSpeedSlowDown.
 */
using UnityEngine;

public class LastThing : Special
{
    public GameObject doorA, doorB;
    public AudioSource finalSong;
    bool pickedUp;
    public float walkSpeedSlowDown = 0.4f;

    public override bool Interact()
    {
        // This guard stops the one-time effects, including the walk-speed multiply, from
        // repeating.
        if(!pickedUp)
        {
            pickedUp = true;
            transform.SetParent(GameManager.GAME.PLAYER.holdSpot);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;

            doorA.SetActive(false);
            doorB.SetActive(true);

            SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.DoorClose);
            finalSong.Play();

            GameManager.GAME.PLAYER.myCamera.gameObject.AddComponent<CreditsLooker>();
            GameManager.GAME.PLAYER.controller.walkSpeed *= walkSpeedSlowDown;
        }

        // The base result is returned on every interaction, whether or not it is the first.
        return base.Interact();
    }
}
