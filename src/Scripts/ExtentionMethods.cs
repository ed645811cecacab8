/*
 * Adds xz(), which drops y and returns (x, z) as a Vector2; for example, (1,2,3) becomes (1,3).
 */
using UnityEngine;

public static class ExtentionMethods
{
    public static Vector2 xz(this Vector3 v)
    {
        return new Vector2(v.x, v.z);
    }
}
