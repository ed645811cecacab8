/*
 * Holds an inspector-set rotation adjustment, with no behaviour of its own.
 */
using UnityEngine;

public class SetDownRot : MonoBehaviour
{
    public Vector3 rotationAdjust;
}
