using UnityEngine;

public class SpinningFan : MonoBehaviour
{
    public Transform rotationAxis;

    public float spinSpeed = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Without an assigned axis, the fan spins around its own position.
        if(rotationAxis == null)
        {
            rotationAxis = transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates about the axis object's up vector at spinSpeed degrees per second.
        transform.RotateAround(rotationAxis.transform.position, rotationAxis.transform.up, spinSpeed * Time.deltaTime);
    }
}
