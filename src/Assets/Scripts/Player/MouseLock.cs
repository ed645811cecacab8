/*
 * Hides and locks the cursor at start, toggles the lock with Tab, and quits the application on
 * Escape.
 */
using UnityEngine;

public class MouseLock : MonoBehaviour
{
    bool locked = false;

    private void Start()
    {
        Cursor.visible = locked;
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // locked starts false although Start already locked the cursor, so the first Tab press
            // keeps it locked and the second frees it.
            locked = !locked;
            Cursor.lockState = locked ? CursorLockMode.Locked : CursorLockMode.None;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
