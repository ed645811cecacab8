using UnityEngine;

public class WalkingController : MonoBehaviour
{
    //movement adjusters
    public float walkSpeed;
    public float gravityMultiplier;
    public float xSensitivity;
    public float ySensitivity;    
    /// <summary>
    /// Pitch limits in degrees, enforced by ClampRotationAroundXAxis.
    /// </summary>
    public float minimumX;		// Minimum x value for the camera.
	public float maximumX;		
    //dependebt things
    CharacterController controller;
    Footsteps footsteps;

    //camera things
    public Camera cam;
    Quaternion m_CharacterTargetRot;
    Quaternion m_CameraTargetRot;

    //so player only inputs when in player mode (vs box mode)
    public bool active = true;

    void Start()
    {
		Debug.Log ("WalkingController contains a start & update function");
        m_CharacterTargetRot = transform.localRotation;
        m_CameraTargetRot = cam.transform.localRotation;
        controller = GetComponent<CharacterController>();
        footsteps = GetComponentInChildren<Footsteps>();
    }
    
    void LateUpdate()
    {
        if (!active)
            return;

        //movement
        float w = InputManager.INPUT.horizontal;
        float f = InputManager.INPUT.vertical;
        
        Vector3 movement = transform.forward*f + transform.right*w; //relative
        // Gravity is a fresh downward term each frame, not an accumulated velocity. It is scaled
        // by walkSpeed along with the rest.
        movement.y -= 9.8f * gravityMultiplier * Time.deltaTime;
        controller.Move(movement*Time.deltaTime*walkSpeed);
        
        //looking around
        LookRotation();

        //foostep sounds
        footsteps.RunSteps(controller);
    }

    void LookRotation()
    {
        //get mouse inputs
        float w = Input.GetAxis("Mouse X");
        float f = Input.GetAxis("Mouse Y");

        //adjust for sensitivyt
        w *= xSensitivity;
        f *= ySensitivity;

        //run them through the damage control
        m_CharacterTargetRot *= Quaternion.Euler(0f, w, 0f);
        m_CameraTargetRot *= Quaternion.Euler(-f, 0f, 0f);
        m_CameraTargetRot = ClampRotationAroundXAxis(m_CameraTargetRot);

        //adjust accordingly
        transform.localRotation = m_CharacterTargetRot;
        cam.transform.localRotation = m_CameraTargetRot;
    }

    //stop the player from looking too far up and down    
    Quaternion ClampRotationAroundXAxis(Quaternion q)
    {
        // Scaling to w = 1 makes x equal tan(half the pitch). This holds only for a pure X
        // rotation: 30 degrees gives x ≈ tan(15°) ≈ 0.268.
        q.x /= q.w;
        q.y /= q.w;
        q.z /= q.w;
        q.w = 1.0f;

        float angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan(q.x);

        // The clamp works in degrees, then the value is converted back to the half-angle tangent.
        angleX = Mathf.Clamp(angleX, minimumX, maximumX);

        q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);

        return q;
    }
}
