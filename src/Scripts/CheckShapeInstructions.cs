/*
 * Per-mesh flag that CheckShape reads to choose the raycast test over the box-overlap test.
 */
using UnityEngine;

public class CheckShapeInstructions : MonoBehaviour
{
    public bool useOriginalShapeTest;
}
