/*
 * A grid cell marker in a Box; Init caches its collider, which Box toggles, and its grid
 * coordinate, which box mode reads from mouse raycast hits.
 */
using UnityEngine;

public class BoxPoint : MonoBehaviour
{
    public Int3 localPos;
    public Collider myCollider;
    public Packable mySpace;

    public void Init(Int3 pos)
    {
        myCollider = GetComponent<Collider>();
        localPos = pos;
    }

    public void SetSpace(Packable pack)
    {
        mySpace = pack;
    }

    public void ClearSpace()
    {
        mySpace = null;
    }
}
