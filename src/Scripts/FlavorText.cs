/*
 * Holds one text string per object; FlavorTextLibrary overwrites it at start using the object's
 * name.
 */
using UnityEngine;

public class FlavorText : MonoBehaviour
{
    public string text;
}
