/*
 * Keyboard debug hooks for a Box. P loads the assigned Packable, and each arrow key press moves
 * the active object one step along a world axis.
 */
using UnityEngine;

public class Debuggin : MonoBehaviour
{
    public Packable packable;
    public Box box;
    int xmove, ymove, zmove;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            box.LoadPackable(packable);
        }

        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            box.MoveActiveObject((Int3)Vector3.forward);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            box.MoveActiveObject((Int3)Vector3.back);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            box.MoveActiveObject((Int3)Vector3.right);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            box.MoveActiveObject((Int3)Vector3.left);
        }

    }
}
