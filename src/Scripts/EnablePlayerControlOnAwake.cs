/*
 * Each time the object is enabled, shows the reticle, the sidebar UI and the player camera, and
 * turns the player controller on. It reads GameManager.GAME, which must already be set.
 */
using UnityEngine;

public class EnablePlayerControlOnAwake : MonoBehaviour
{
    public GameObject reticle, sideBarUI, playerCamera;

    private void OnEnable()
    {
        reticle.SetActive(true);
        sideBarUI.SetActive(true);
        playerCamera.SetActive(true);

        GameManager.GAME.PLAYER.controller.active = true;
    }
}
