/*
 * Redraws the heads-up display every frame according to a mode string: in "moving" mode the
 * reticle sits at the centre, and the looked-at object gets a floating name label plus a
 * left-click hint chosen from its tag and the player's held item; in "box" mode the reticle
 * follows the mouse and one of two box panels is shown. Other code sets the target with
 * SetLookingAt and switches modes with SetMode, which hides every panel before enabling the new
 * one. Start must run before the first Update, because the canvas and the OggPlayer are looked up
 * there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public RectTransform reticle;
    public Text interactText;
    public Text leftClickText;
    public Text flavorText;
    private GameObject lookingAt;
    public RectTransform activeBoxUI;
    public RectTransform passiveBoxUI;
    public RectTransform movingUI;
    /// <summary>
    /// DisplayUI handles only "moving" and "box"; any other string makes Update draw nothing.
    /// </summary>
    private string uiMode = "moving";
    private Canvas mainScreenCanvas;
    public RectTransform mainScreenRect;
    public GameObject oggPlayerUI;
    private OggPlayer oggPlayer;
    public bool canUseOggPlayer = true;
    private bool boxCheck;
    private bool boxDeny;

    // Use this for initialization
    void Start () {
        mainScreenCanvas = mainScreenRect.GetComponent<Canvas>();
        // MovingUI needs this reference to pass key presses on while the player looks at the music
        // player.
        oggPlayer = FindObjectOfType<OggPlayer>();
        SetFlavorText(string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
        DisplayUI();
        
    }

    void DisplayUI()
    {
        switch (uiMode)
        {
            case "moving":
                {
                    MovingUI();
                    break;
                }
            case "box":
                {
                    Packing();
                    break;
                }
        }
    }

    void MovingUI()
    {
        //this reticle business stays consistent, so go ahead and throw it to origin
        reticle.localPosition = Vector3.zero;

        // These are the per-frame defaults; the branch below swaps them while the player looks at
        // the OggPlayer, so looking away restores them on the next frame.
        movingUI.gameObject.SetActive(true);
        oggPlayerUI.SetActive(false);

        // Cleared every frame so a hint shows only while a tag branch below sets it again.
        leftClickText.text = string.Empty;

        //do the stuff if we're looking at something
        if (lookingAt != null)
        {
            if (lookingAt.name == Globals.oggPlayerName)
            {
                if (canUseOggPlayer)
                {
                    oggPlayerUI.SetActive(true);
                    movingUI.gameObject.SetActive(false);

                    // AcceptInput reads GetKeyDown itself, so it must be called every frame while
                    // the player is looking at the OggPlayer.
                    oggPlayer.AcceptInput();
                }
            }           

            // Reset to white each frame because the Box branch can turn it red.
            interactText.color = Color.white;
            interactText.text = lookingAt.name;

            Vector3 worldPoint = Vector3.zero;
            // Projects the object's world position to the screen, then onto the canvas plane
            // through the canvas camera, so the label floats 10 units above the object.
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(lookingAt.transform.position);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(mainScreenRect, screenPoint, mainScreenCanvas.worldCamera, out worldPoint);
            interactText.transform.position = worldPoint + Vector3.up * 10f;
            // An unmatched tag keeps the name label but shows no click hint.
            switch (lookingAt.tag)
            {
                case "Packable":
                    {

                        // The hint appears only with empty hands; holding anything hides the label
                        // instead.
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Pick Up";
                        }
                        else
                            interactText.text = string.Empty;


                        break;
                    }

                case "Donate":
                    {

                        // The label is hidden with empty hands or while holding the tape gun; any
                        // other held item is named in the label.
                        if (GameManager.GAME.PLAYER.heldItem == null || GameManager.GAME.PLAYER.heldItem.name == Globals.tapeGunName)
                            interactText.text = string.Empty;
                        else
                        {
                            leftClickText.text = "Left Click - Donate";
                            interactText.text = "Donate the " + GameManager.GAME.PLAYER.heldItem.name;
                        }


                        break;
                    }

                case "HallIt":
                    {
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Hall It";
                        }
                        else
                            interactText.text = string.Empty;

                        break;
                    }
                case "Box":
                    {
                        // Three cases: empty hands adjust the box, the tape gun tapes it, and any
                        // other item is packed into it.
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Adjust Box";
                        }
                        else if (GameManager.GAME.PLAYER.heldItem.gameObject.name != Globals.tapeGunName)
                        {
                            leftClickText.text = "Left Click - Pack it";
                            interactText.text = "Pack the " + GameManager.GAME.PLAYER.heldItem.name;
                        }
                        else
                        {
                            leftClickText.text = "Left Click - Tape it Up";
                            interactText.text = "Tape up the box";
                            // This early break skips the space check, so taping never shows the
                            // warning.
                            break;
                        }

                        // Runs for the empty-handed and packing cases alike and passes the held
                        // item, which is null when empty-handed, to the parent Box. A false result
                        // replaces the hint with a red warning.
                        boxDeny = !lookingAt.GetComponentInParent<Box>().HasSpaceForPackable(GameManager.GAME.PLAYER.heldItem);
                        if (boxDeny)
                        {

                            interactText.text = "NO SPACE IN BOX";
                            interactText.color = Color.red;
                            leftClickText.text = string.Empty;
                        }

                        break;
                    }
                case "Window":
                    {

                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Close Window";
                        }
                        else
                            interactText.text = string.Empty;
                        break;
                    }
                case "Blinds":
                    {
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Adjust Blinds";
                        }
                        else
                            interactText.text = string.Empty;

                        break;
                    }
                case "Posters":
                    {
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Roll It Up";
                        }
                        else
                            interactText.text = string.Empty;

                        break;
                    }
                case "LastThing":
                    {
                        if (GameManager.GAME.PLAYER.heldItem == null)
                        {
                            leftClickText.text = "Left Click - Get Outta Here";
                        }
                        else
                            interactText.text = string.Empty;

                        break;
                    }
            }

        }
        else
        {
            // Both flags are reset whenever nothing is being looked at.
            boxCheck = false;
            boxDeny = false;

           interactText.text = string.Empty;

        }
    }

    void Packing()
    {
        interactText.color = Color.white;


        // Shows the active panel while the selected box has an active object, and the passive
        // panel otherwise.
        if (GameManager.GAME.BOX.selectedBox.activeObject == null)
        {
            passiveBoxUI.gameObject.SetActive(true);
            activeBoxUI.gameObject.SetActive(false);
        }
        else
        {
            activeBoxUI.gameObject.SetActive(true);
            passiveBoxUI.gameObject.SetActive(false);
        }
        //YOOOOOOOOOOOOOOOO TIMEEEEEEEEEE for math!!!!!!!!!

        //get point of mouse position in screen space
        Vector3 worldPoint = Vector3.zero;
        // Maps the mouse's screen position onto the camera-space canvas so the reticle tracks the
        // cursor.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(mainScreenRect,Input.mousePosition , mainScreenCanvas.worldCamera, out worldPoint); //for a canvas in camera space
        reticle.position = worldPoint;

        if (lookingAt != null)
        {
            interactText.text = lookingAt.name;

            
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(lookingAt.transform.position);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(mainScreenRect, screenPoint, mainScreenCanvas.worldCamera, out worldPoint);
            // The label is offset by only one unit here, against ten in moving mode.
            interactText.transform.position = worldPoint + Vector3.up;
        }
        else
        {

            interactText.text = string.Empty;
        }


    }

    /// <summary>
    /// Hides all four panels; SetMode calls this before enabling whatever the new mode needs.
    /// </summary>
    void ClearUI()
    {
        oggPlayerUI.SetActive(false);
        activeBoxUI.gameObject.SetActive(false);
        passiveBoxUI.gameObject.SetActive(false);
        movingUI.gameObject.SetActive(false);
    }
    public void SetMode(string mode)
    {
        ClearUI();
        // "box" leaves every panel hidden until Packing enables one on the next Update; "moving"
        // shows its panel at once. Any other string leaves everything hidden but is still stored.
        switch (mode)
        {
            case "box":
                break;
            case "moving":
                movingUI.gameObject.SetActive(true);
                break;
        }

        uiMode = mode;
    }

    public void ClearFlavorText() { flavorText.text = string.Empty; }
    public void SetFlavorText(string text) { flavorText.text = text; }
    /// <summary>
    /// A null FlavorText clears the text instead of throwing.
    /// </summary>
    public void SetFlavorText(FlavorText f) 
    {
        if (f == null)
            flavorText.text = string.Empty;
        else
            flavorText.text = f.text;
    }

    /// <summary>
    /// Stored only; the UI reads it on the next Update, and null means nothing is targeted.
    /// </summary>
    public void SetLookingAt(GameObject lookedAt)
    {
        lookingAt = lookedAt;
    }
}
