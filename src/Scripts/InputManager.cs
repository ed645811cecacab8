/*
 * Samples input once per frame into properties that other scripts read through the static INPUT.
 * These cover the movement axes and a sign-flipped camera-turn axis. Left and right clicks become
 * action and escape, an arrow key press becomes a one-step moveInput, and a W/A/S/D press becomes
 * a named rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManager : MonoBehaviour
{
    public static InputManager INPUT;

    public float horizontal { get; private set; }
    public float vertical { get; private set; }

    public float cameraTurn { get; private set; }

    public bool action { get; private set; }
    public bool escape { get; private set; }

    public bool rotationInputFrame; 
    public string rotationInput;

    public Int3 moveInput;
    // Start is called before the first frame update
    void Start()
    {
        INPUT = this;
    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxis("Horizontal");
        vertical = Input.GetAxis("Vertical");
        cameraTurn = -Input.GetAxis("Camera Turn");

        action = Input.GetMouseButtonDown(0);
        // Here escape is a right click, not the Escape key.
        escape = Input.GetMouseButtonDown(1);

        // Reset every frame, so press values last only for the frame in which the key went down.
        rotationInputFrame = false;
        rotationInput = string.Empty;

        moveInput = Int3.zero;

        // These checks run in order and later ones overwrite earlier ones. Pressing Left and Up in
        // the same frame leaves (0,0,1).
        if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            moveInput = new Int3(-1, 0, 0);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            moveInput = new Int3(1, 0, 0);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            moveInput = new Int3(0, 0, -1);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            moveInput = new Int3(0, 0, 1);
        }

        // Same precedence as above: D wins over A, S and W when they are pressed together.
        if (Input.GetKeyDown(KeyCode.W))
        {
            rotationInputFrame = true;
            rotationInput = "up";
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            rotationInputFrame = true;
            rotationInput = "down";
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            rotationInputFrame = true;
            rotationInput = "left";
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            rotationInputFrame = true;
            rotationInput = "right";
        }

    }
}
