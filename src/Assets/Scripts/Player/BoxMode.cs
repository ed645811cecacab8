/*
 * Runs the box-packing view. EnterBoxMode switches to the box's camera rig, turned to face away
 * from the player, and loads any held object into the box. Each frame, Update routes input to one
 * of two handlers, depending on whether the box has an active object. Without one, clicking a
 * packed object picks it back out. With one, keys move and rotate it relative to the camera's
 * heading, the mouse drags it over the cell markers, and the action input places it. Camera
 * turning and escape work in both states, and ExitBoxMode hands the active object back to the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxMode : MonoBehaviour
{
    public float cameraTurnSpeed;

    [HideInInspector]
    public Box selectedBox;

    Camera currentCamera;
    bool active = false;

    /// <summary>
    /// Layer 9 holds BoxPoint cell markers and layer 10 packed objects, the layer EnterBox assigns.
    /// </summary>
    int mouseLayer = 1 << 9;
    int boxObjLayer = 1 << 10;
    RaycastHit hit;
    bool enterboxframe = false;
    /// <summary>
    /// Frames to ignore after entering, so input already held on entry isn't read as a box action.
    /// </summary>
    int framedelay = 3;

    float moveSoundDelayTime = 0.03f;
    bool canPlayMoveSound = true;

    public void EnterBoxMode(Box box, Packable held, Vector3 playerPos)
    {
        framedelay = 3;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = false;
        active = true;
        selectedBox = box;
        selectedBox.myCameraRig.SetActive(true);
        selectedBox.LoadLowestEdges();

        // Only the yaw changes: it faces directly away from the player's position, while pitch and
        // roll stay as set on the rig.
        Vector3 curEuler = selectedBox.myCameraRig.transform.rotation.eulerAngles;
        selectedBox.myCameraRig.transform.LookAt(playerPos);
        curEuler.y = selectedBox.myCameraRig.transform.eulerAngles.y + 180f;
        selectedBox.myCameraRig.transform.rotation = Quaternion.Euler(curEuler);
        currentCamera = selectedBox.myCameraRig.GetComponentInChildren<Camera>();

        // The held object is detached from the player, its collider is re-enabled, and it is
        // loaded at the first open floor spot.
        if (held != null)
        {
            held.transform.SetParent(null);
            held.GetComponent<Collider>().enabled = true;
            selectedBox.LoadPackable(held);
        }


        GameManager.GAME.UI.SetMode("box");

        enterboxframe = true;
        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.PlaceInBox);
    }

    public void ExitBoxMode()
    {        
        Cursor.lockState = CursorLockMode.Locked;
        active = false;
        selectedBox.myCameraRig.SetActive(false);
        // The active object, if any, goes back to the player before selectedBox is cleared,
        // because it is reached through the box.
        GameManager.GAME.PLAYER.EnterPlayerMode(selectedBox.activeObject);
        selectedBox = null;

        GameManager.GAME.UI.SetMode("moving");
    }

    /// <summary>
    /// Raycasts from the mouse against packed objects only. Hovering shows the object's info, and
    /// the action input reselects it, so ActiveObjectControl handles the next frame. The hit
    /// collider must carry a Packable.
    /// </summary>
    private void NoActiveObjectControl()
    {
        if (framedelay > 0) { framedelay--; return; }

        
        GameManager.GAME.UI.SetLookingAt(null);

        Ray r = currentCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(r, out hit, 1000, boxObjLayer))
        {
            GameManager.GAME.UI.SetLookingAt(hit.collider.gameObject);

            if (InputManager.INPUT.action)
            {
                selectedBox.ReSelectObj(hit.collider.GetComponent<Packable>());
                GameManager.GAME.UI.SetLookingAt(null);
                
            }
        }

    }

    private void ActiveObjectControl()
    {
        if (framedelay > 0) { framedelay--; return; }

        // Acts only when moveInput.sum is exactly 1 or -1.
        if (InputManager.INPUT.moveInput.sum == 1 || InputManager.INPUT.moveInput.sum == -1)
        {
            // _flat is the ground-plane angle between the camera's heading and world +Z, from 0 to
            // 180. Divided by 90 and rounded, it gives quarter turns, so 100° gives 1, with the
            // sign taken from Globals.AngleDir. Rotated then turns the input so keys follow the
            // camera's view.
            float _flat = Vector2.Angle(selectedBox.myCameraRig.transform.forward.xz(), new Vector3(0, 0, 1).xz()); // Z is forward
            int rotY = Mathf.RoundToInt(_flat / 90) * -(int)Globals.AngleDir(selectedBox.myCameraRig.transform.forward, Vector3.forward, Vector3.up);
            Int3 dir = InputManager.INPUT.moveInput.Rotated(new Int3(0, rotY, 0), Int3.zero);
            selectedBox.MoveActiveObject(dir);
        }

        if (InputManager.INPUT.rotationInputFrame)
        {
            Quaternion x = Quaternion.identity;
            Transform aOT = selectedBox.activeObject.transform;

            switch (InputManager.INPUT.rotationInput)
            {
                // Up and down tip the object from vertical toward a camera-relative Z direction,
                // turned exactly as movement input is. Left and right turn it a quarter turn about
                // the vertical axis.
                case "up":
                case "down":

                    Int3 up = Int3.zero;
                    if (InputManager.INPUT.rotationInput == "up") { up = new Int3(0, 0, 1); }
                    else { up = new Int3(0, 0, -1);  }

                    float _flat = Vector2.Angle(selectedBox.myCameraRig.transform.forward.xz(), new Vector3(0, 0, 1).xz()); // Z is forward
                    int rotY = Mathf.RoundToInt(_flat / 90) * -(int)Globals.AngleDir(selectedBox.myCameraRig.transform.forward, Vector3.forward, Vector3.up);

                    Int3 dir = up.Rotated(new Int3(0, rotY, 0), Int3.zero);

                    x = Quaternion.FromToRotation(Vector3.up, (Vector3)dir);
                    break;
                case "left":
                    x = Quaternion.FromToRotation(Vector3.forward, Vector3.left);
                    break;
                case "right":
                    x = Quaternion.FromToRotation(Vector3.forward, Vector3.right);
                    break;
            }

            selectedBox.RotateObject(x);
        }

        // Placing clears activeObject, so the check below returns before any mouse dragging.
        if (InputManager.INPUT.action)
        {
            if (enterboxframe) { enterboxframe = false; }
            selectedBox.PlaceActiveObject();
        }

        if (selectedBox == null || selectedBox.activeObject == null) { return; }

        // Move Active Object position
        Ray r = currentCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(r, out hit, 1000, mouseLayer))
        {
            
            // Rubberbanding hepler positioning
            Int3 hitPoint = hit.collider.GetComponent<BoxPoint>().localPos;
            Int3 currentPos = selectedBox.activeObject.localPos;

            if (hitPoint != currentPos + selectedBox.activeObject.activePosModifier)
            {
                if (!selectedBox.MoveActiveObject(hitPoint - currentPos))
                {
                    Int3[] lows = selectedBox.activeObject.GetLowestEdge();
                    for (int i = 0; i < lows.Length; i++)
                    {
                        if (selectedBox.MoveActiveObject(hitPoint - lows[i]))
                        {
                            selectedBox.activeObject.activePosModifier = lows[i] - currentPos;
                            break;
                        }
                    }
                }
                else
                {
                    selectedBox.activeObject.activePosModifier = Int3.zero;
                }
            }
            
            // The move sound plays at most once per moveSoundDelayTime: the flag is cleared here
            // and restored by the coroutine.
            if(selectedBox.activeObject.localPos != currentPos && canPlayMoveSound)
            {
                SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.BoxMove);
                StartCoroutine(MoveSoundDelay());
                canPlayMoveSound = false;
            }

        }
    }

    IEnumerator MoveSoundDelay()
    {
        yield return new WaitForSeconds(moveSoundDelayTime);
        canPlayMoveSound = true;
    }

    private void UniControls()
    {
        if (selectedBox == null) { return; }

        // The rig spins about its own up axis by cameraTurn, scaled by frame time and
        // cameraTurnSpeed.
        selectedBox.myCameraRig.transform.RotateAround(
                        selectedBox.myCameraRig.transform.position,
                        selectedBox.myCameraRig.transform.up, InputManager.INPUT.cameraTurn * Time.deltaTime * cameraTurnSpeed);

        if (InputManager.INPUT.escape)
        {
            ExitBoxMode();
        }
    }

    /// <summary>
    /// UniControls runs after the handlers because it may call ExitBoxMode, which nulls
    /// selectedBox; the active flag then stops later frames.
    /// </summary>
    private void Update()
    {
        if (!active) { return; }

        if (selectedBox.activeObject == null)
        {
            NoActiveObjectControl();
        }
        else
        {
            ActiveObjectControl();
        }

        UniControls();

       
    }
}
