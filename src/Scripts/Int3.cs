/*
 * Integer 3D vector used for grid positions and sizes. It converts both ways with Vector3,
 * supports component-wise arithmetic, and rotates about a pivot either by any Quaternion, with the
 * result rounded, or by counts of quarter turns per axis using integer matrices.
 */
using UnityEngine;
using System;
    
[Serializable]
public struct Int3
{

    public static Int3
    zero = new Int3(0, 0, 0),
    one = new Int3(1, 1, 1),
    right = new Int3(1, 0, 0),
    forward = new Int3(0, 0, 1),
    up = new Int3(0, 1, 0);

    /// <summary>
    /// Rows of a quarter-turn matrix for each axis, applied through MultpiplyMatrix. For example,
    /// y90 maps (1,0,0) to (0,0,-1).
    /// </summary>
    public static Int3[]
    x90 = new Int3[] { new Int3(1, 0, 0), new Int3(0, 0, -1), new Int3(0, 1, 0) },
    y90 = new Int3[] { new Int3(0, 0, 1), new Int3(0, 1,  0), new Int3(-1,0, 0) },
    z90 = new Int3[] { new Int3(0,-1, 0), new Int3(1, 0,  0), new Int3(0, 0, 1) };
   
    public int x, y, z;

    public Int3(int _x, int _y, int _z)
    {
        x = _x;
        y = _y;
        z = _z;
    }
    
    /// <summary>
    /// Casting truncates toward zero, so (1.9,-1.9,0.5) becomes (1,-1,0); the implicit Vector3
    /// conversion behaves the same way.
    /// </summary>
    public Int3(Vector3 v)
    {
        x = (int)v.x;
        y = (int)v.y;
        z = (int)v.z;
    }

    /// <summary>
    /// This is the product of the components, not a length; for example, (2,3,4) gives 24.
    /// </summary>
    public int magnitude
    {
        get
        {
            return x * y * z;
        }
    }

    public int sum
    {
        get
        {
            return x + y + z;
        }
    }

    /// <summary>
    /// Works in pivot-relative space. Example: a 90° y rotation of (3,0,1) about (1,0,1) gives
    /// offset (2,0,0), then (0,0,-2), then (1,0,-1).
    /// </summary>
    public Int3 Rotated(Quaternion rotation, Int3 position)
    {
        Int3 newInt = this - position;
        newInt = Rounded(rotation * (Vector3)newInt);
        return newInt + position;
    }

    /// <summary>
    /// Turns are applied around z, then x, then y; because rotations don't commute, changing this
    /// order changes the result.
    /// </summary>
    public Int3 Rotated(Int3 rotation, Int3 position)
    {
        Int3 newInt = this - position;
        newInt = Turn(newInt,z90,rotation.z);
        newInt = Turn(newInt,x90,rotation.x);
        newInt = Turn(newInt,y90,rotation.y);
        return newInt + position;
    }

    public static Int3 Rounded(Vector3 original)
    {
        return new Int3(Mathf.RoundToInt(original.x), Mathf.RoundToInt(original.y), Mathf.RoundToInt(original.z));
    }

    /// <summary>
    /// C#'s % keeps the sign, so -5 becomes -1. A negative count is applied as three forward turns
    /// per step, which is one turn backwards, and zero leaves the value unchanged.
    /// </summary>
    static Int3 Turn(Int3 original, Int3[] rotation, int numberOfTurns)
    {
        Int3 newInt = original;
        numberOfTurns %= 4;

        if (numberOfTurns > 0)
        {
            for (int i = 0; i < numberOfTurns; i++)
            {
                newInt = MultpiplyMatrix(newInt, rotation);
            }
        }
        else
        {
            for (int i = 0; i > numberOfTurns; i--)
            {
                newInt = MultpiplyMatrix(MultpiplyMatrix(MultpiplyMatrix(newInt, rotation), rotation), rotation);
            }
        }
        return newInt;
    }

    /// <summary>
    /// Each output component is the dot product of a with one row of b.
    /// </summary>
    static Int3 MultpiplyMatrix(Int3 a, Int3[] b)
    {
        Int3 newInt = zero;
        newInt.x = a.x * b[0].x + a.y * b[0].y + a.z * b[0].z;
        newInt.y = a.x * b[1].x + a.y * b[1].y + a.z * b[1].z;
        newInt.z = a.x * b[2].x + a.y * b[2].y + a.z * b[2].z;
        return newInt;
    }
    
    /// <summary>
    /// Returns the letters of every axis tied for the largest component: (2,5,5) gives "yz" and
    /// (1,1,1) gives "xyz". The result is never empty.
    /// </summary>
    public string LargestDimention()
    {
        int mag = x > y ? (x > z ? x : z) : (y > z ? y : z);
        string s = string.Empty;
        if (x == mag) s += "x";
        if (y == mag) s += "y";
        if (z == mag) s += "z";
        return s;
    }

    #region Operator Overloads

    public static Int3 operator +(Int3 a, Int3 b)
    {
        return new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Int3 operator -(Int3 a, Int3 b)
    {
        return new Int3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Int3 operator -(Int3 a)
    {
        return a * -1;
    } 

    public static bool operator !=(Int3 a, Int3 b)
    {
        return a.x != b.x || a.y != b.y || a.z != b.z;
    }

    public static bool operator ==(Int3 a, Int3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    /// <summary>
    /// This is a component-wise product, not a dot product.
    /// </summary>
    public static Int3 operator *(Int3 a, Int3 b)
    {
        return new Int3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static Int3 operator *(Int3 a, int b)
    {
        return new Int3(a.x * b, a.y * b, a.z * b);
    }

    /// <summary>
    /// The float is truncated before multiplying, so a factor of 1.9f acts as 1 and 0.5f yields
    /// zero.
    /// </summary>
    public static Int3 operator *(Int3 a, float b)
    {
        int i = (int)b;
        return new Int3(a.x * i, a.y * i, a.z * i);
    }

    public static implicit operator Int3(Vector3 v)
    {        
        return new Int3(v);
    }
    
    public static implicit operator Vector3(Int3 i)
    {
        return new Vector3(i.x, i.y, i.z);
    }

    #endregion

    public override string ToString()
    {
        return string.Format("[Int3: x={0}, y={1}, z={2}]", x, y, z);
    }
}
