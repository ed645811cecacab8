/*
 * Describes a packable object as a set of integer grid cells relative to its own pivot. Init
 * measures those cells from the boundObjects child transforms, scaled by granularity and rounded,
 * and derives an extent from them. LocalBounds returns the cells after applying the object's grid
 * rotation and position, and Box uses it for every fit check. Moving and rotating here change grid
 * data only; Box snaps the transform afterwards. activePosModifier holds the offset Box and
 * BoxMode record when the object rests on a cell other than its pivot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Packable : MonoBehaviour
{
    public FlavorText flavor;
    public Int3 localPos = Int3.zero;
    public Int3 activePosModifier = Int3.zero;
    public Int3 _size;
    public Quaternion _localRot = Quaternion.identity;
    public Int3[] _localBounds;
    public Vector3[] debugPos;
    public Transform[] boundObjects;
    public Transform setDownPositionObj;

    Surface mySurface;
    Box currentBox;
    public bool stickingOutOfBox;

    public void SetOnSurface(Surface surface)
    {
        mySurface = surface;
    }

    /// <summary>
    /// The surface is told only if one is set, and is then forgotten, so repeated calls do nothing.
    /// </summary>
    public void RemoveFromSurface()
    {
        if (mySurface != null)
        {
            mySurface.RemoveStuff(this);
            mySurface = null;
        }
    }

    /// <summary>
    /// Resets rotation and offset so a newly loaded object starts unrotated at pos. Layer 10
    /// matches BoxMode's packed-object raycast mask, which makes the object clickable for
    /// reselection. Init then remeasures its bounds.
    /// </summary>
    public void EnterBox(Box box, Int3 pos)
    {
        currentBox = box;
        _localRot = Quaternion.identity;
        activePosModifier = Int3.zero;
        localPos = pos;
        this.gameObject.layer = 10;
        Init();
    }

    public void MoveToPosition(Int3 positon) { localPos = positon; }
    public void Move(Int3 direction)
    {
        localPos += direction;
    }

    public void Rotate(Quaternion rotation)
    {
        // Multiplying on the left applies the new turn after the existing one, about the box's
        // axes rather than the object's own.
        _localRot = rotation * _localRot;
    }

    /// <summary>
    /// Picks by straight-line distance; ties keep the earlier cell, and empty bounds return zero.
    /// </summary>
    public Int3 GetClosestBound(Int3 toPos)
    {
        Int3[] b = LocalBounds();
        Int3 closest = Int3.zero;
        float dist = Mathf.Infinity;
        for (int i = 0; i < b.Length; i++)
        {
            float newDist = Vector3.Distance((Vector3)toPos, (Vector3)b[i]);
            if(newDist < dist)
            {
                dist = newDist;
                closest = b[i];
            }
        }
        return closest;
    }

    /// <summary>
    /// A single pass: a lower y clears the list and restarts it, and an equal y appends. Bounds
    /// (0,1,0), (1,0,0), (2,0,0) yield (1,0,0) and (2,0,0). Starting at 1000 assumes every y is
    /// below that.
    /// </summary>
    public Int3[] GetLowestEdge()
    {
        Int3[] bounds = LocalBounds();
        int minY = 1000;
        List<Int3> lows = new List<Int3>();
        for(int i = 0; i < bounds.Length; i++)
        {
            if(bounds[i].y < minY)
            {
                lows.Clear();
                minY = bounds[i].y;
            }

            if (minY == bounds[i].y)
            {
                lows.Add(bounds[i]);
            }
        }

        return lows.ToArray();
    }

    /// <summary>
    /// Each stored cell is passed through Rotated with _localRot and then offset by localPos, into
    /// a fresh array on every call.
    /// </summary>
    public Int3[] LocalBounds()
    {
        Int3[] lBounds = new Int3[_localBounds.Length];
        for(int i = 0; i < _localBounds.Length; i++)
        {
            lBounds[i] = localPos + _localBounds[i].Rotated(_localRot, Int3.zero);
        }

        return lBounds;
    }

    public void Init()
    {
        // Bounds are set first because GetSize reads _localBounds.
        _localBounds = SetLocalBounds();
        _size = GetSize(_localBounds);
        flavor = GetComponentInChildren<FlavorText>();
    }

    private Int3[] SetLocalBounds()
    {
        Int3[] bounds = new Int3[boundObjects.Length];

        for (int i = 0; i < boundObjects.Length; i++)
        {
            // InverseTransformPoint gives the child's position in this object's space, and
            // dividing by granularity converts it to cells before rounding. With granularity 0.25,
            // local (0.5, 0, 0.25) becomes cell (2, 0, 1).
            Vector3 pos = transform.InverseTransformPoint(boundObjects[i].position) / Globals.granularity;
            bounds[i] = Int3.Rounded(pos);
        }
        return bounds;
    }

    /// <summary>
    /// Takes the largest coordinate on each axis plus one: cells up to (2, 0, 1) give (3, 1, 2).
    /// Starting at -1 makes empty bounds give (0, 0, 0). The checks read _localBounds, which is the
    /// same array Init passes in.
    /// </summary>
    private Int3 GetSize(Int3[] bounds)
    {
        int maxX = -1;
        int maxY = -1;
        int maxZ = -1;
        for(int i = 0; i < bounds.Length; i++)
        {
            if(_localBounds[i].x > maxX)
            {
                maxX = bounds[i].x;
            }
            if (_localBounds[i].y > maxY)
            {
                maxY = bounds[i].y;
            }
            if (_localBounds[i].z > maxZ)
            {
                maxZ = bounds[i].z;
            }
        }

        return (new Int3(maxX, maxY, maxZ) + Int3.one);
    }

    /// <summary>
    /// Copies the current grid cells into debugPos as vectors for inspection.
    /// </summary>
    private void SetDebugBounds()
    {
        Int3[] b = LocalBounds();
        debugPos = new Vector3[b.Length];

        for (int i = 0; i < b.Length; i++)
        {
            debugPos[i] = (Vector3)b[i];
        }
    }
}
