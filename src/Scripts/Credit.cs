/*
 * Holds a texture and a text string set in the inspector, with no behaviour.
 */
using UnityEngine;

public class Credit : MonoBehaviour
{
    public Texture pic;
    public string flavor;
}
