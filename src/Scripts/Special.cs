/*
 * Base for objects the Player acts on. Returning true from Interact stops the Player's remaining
 * action handling, and the default does nothing and returns false.
 */
using UnityEngine;

public class Special : MonoBehaviour
{
    public virtual bool Interact()
    {
        return false;
    }
}
