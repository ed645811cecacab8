/*
 * Added at runtime by GameEnd; quits the application on a left click or the Escape key.
 */
using UnityEngine;

public class QuitOrRestart : MonoBehaviour
{
    private void Update()
    {
        if(InputManager.INPUT.action || Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
