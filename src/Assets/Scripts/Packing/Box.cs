/*
 * Models a packing box as a 3D grid of cells. taken marks which cells are occupied, and space
 * holds a BoxPoint marker for each cell, spaced granularity apart. One active Packable at a time
 * is loaded, moved and rotated in grid coordinates. MoveAOToPosition drops it to the first free
 * height in its column, and CheckObjectPlacement tests its cells against taken. Placing writes its
 * cells into taken and reports it packed; reselecting clears those cells and reports it unpacked.
 * LoadLowestEdges then shows only the lowest free cell of each column as a clickable target. Init,
 * called from Start, must run before anything else.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    public GameObject myCameraRig;
    public GameObject closedMe;

    /// <summary>
    /// Grid dimensions in cells; Init truncates each axis to an int when it sizes the arrays.
    /// </summary>
    public Vector3 size;

    /// <summary>
    /// One BoxPoint marker per cell, indexed [x, y, z], whose world position is where an object is
    /// snapped when its pivot is at that cell.
    /// </summary>
    BoxPoint[,,] space;
    public GameObject debugCube;

    /// <summary>
    /// Occupancy per cell. Only PlaceActiveObject sets entries and only ReSelectObj clears them.
    /// </summary>
    bool[,,] taken;
    float granularity;

    public Packable activeObject;

    Quaternion[] testRotations;

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// closedMe is unparented first so it stays active when this box object is deactivated on the
    /// last line.
    /// </summary>
    public void CloseUpBox()
    {
        closedMe.transform.SetParent(null);
        closedMe.SetActive(true);
        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.TapeUpBox);
        gameObject.SetActive(false);
    }

    public void PlaceActiveObject()
    {
        if (activeObject == null) { return; }

        activeObject.stickingOutOfBox = false;

        activeObject.transform.SetParent(transform);

        // The cells the object covers at its current position and rotation.
        Int3[] bounds = activeObject.LocalBounds();

        for (int i = 0; i < bounds.Length; i++)
        {
            // Cells above the top are clamped into the top layer, and the object is flagged as
            // sticking out. With 4 layers, a cell at y = 5 marks y = 3.
            int y = bounds[i].y;

            if (y >= taken.GetLength(1))
            {
                y = taken.GetLength(1) - 1;
                activeObject.stickingOutOfBox = true;
            }

            // Cells outside the x or z range are skipped instead of indexing past the array.
            if (taken.GetLength(0) > bounds[i].x
                && taken.GetLength(1) > y
                && taken.GetLength(2) > bounds[i].z)
            {
                taken[bounds[i].x, y, bounds[i].z] = true;
            }
        }

        // The manager is told before activeObject is cleared, since it needs the reference.
        // LoadLowestEdges runs after taken is updated, so the targets reflect the new stack.
        GameManager.GAME.PACKABLES.RemovePackable(activeObject);
        activeObject = null;

        LoadLowestEdges();
        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.ConfirmPlacement);
        GameManager.GAME.UI.ClearFlavorText();
    }

    /// <summary>
    /// Reverses PlaceActiveObject: it applies the same top-layer clamp so exactly the cells marked
    /// at placement are cleared. It then returns the object to the unpacked count and detaches it
    /// from the box.
    /// </summary>
    public void ReSelectObj(Packable selectedObj)
    {
        activeObject = selectedObj;
        activeObject.stickingOutOfBox = false;
        GameManager.GAME.PACKABLES.AddPackable(activeObject);
        activeObject.transform.SetParent(null);
       
        
        
        Int3[] bounds = activeObject.LocalBounds();

        for (int i = 0; i < bounds.Length; i++)
        {
            int y = bounds[i].y;
            if (y >= taken.GetLength(1))
            {
                y = taken.GetLength(1) - 1;
            }
            if(taken.GetLength(0) > bounds[i].x 
                && taken.GetLength(1) > y 
                && taken.GetLength(2) > bounds[i].z)
            {
                taken[bounds[i].x, y, bounds[i].z] = false;
            }
        }

        LoadLowestEdges();

        GameManager.GAME.UI.SetFlavorText(selectedObj.flavor);
    }

    /// <summary>
    /// Rotates the active object, then tries to rest each of its new lowest cells in turn by moving
    /// by prevPos minus that cell. The first move that passes the placement check keeps the
    /// rotation and records the offset in activePosModifier. If none fits, the earlier position,
    /// offset and rotation are all restored.
    /// </summary>
    public void RotateObject(Quaternion rotation)
    {
        if (activeObject == null) { return; }

        Quaternion prevRot = activeObject._localRot;
        Int3 prevPos = activeObject.localPos;
        Int3 posMod = activeObject.activePosModifier;

        activeObject.Rotate(rotation);
        Int3[] lows = activeObject.GetLowestEdge();
        for(int i = 0; i < lows.Length; i++)
        {
            if(MoveActiveObject(prevPos - lows[i]))
            {
                activeObject.activePosModifier = lows[i] - prevPos;
                SetAOToPositionAndRotation(activeObject.localPos, activeObject.activePosModifier, activeObject._localRot);
                return;
            }
        }

        SetAOToPositionAndRotation(prevPos, posMod, prevRot);
    }

    /// <summary>
    /// Rotates in place without dropping or shifting the object, and undoes the turn with the
    /// inverse rotation when the placement check fails. On success it sets the world rotation to
    /// _localRot alone, without the box's rotation.
    /// </summary>
    public void _RotateObject(Quaternion rotation)
    {
        if (activeObject == null) { return; }

        activeObject.Rotate(rotation);

        if(!CheckObjectPlacement())
        {
            activeObject.Rotate(Quaternion.Inverse(rotation));
            Debug.Log("Rotate failed");
        }
        else
        {
            activeObject.transform.rotation = activeObject._localRot;
            SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.BoxRotate);
        }

        
    }

    /// <summary>
    /// Writes the grid state, then snaps the transform to that cell's BoxPoint. World rotation is
    /// the box's rotation times the local one, so the object turns with the box. pos must lie
    /// inside the grid, or the space lookup throws.
    /// </summary>
    public void SetAOToPositionAndRotation(Int3 pos, Int3 posModify, Quaternion rot)
    {
        activeObject.localPos = pos;
        activeObject._localRot = rot;

        activeObject.activePosModifier = posModify;

        activeObject.transform.position = space[activeObject.localPos.x, activeObject.localPos.y, activeObject.localPos.z].transform.position;
        activeObject.transform.rotation = transform.rotation * activeObject._localRot;
    }

    /// <summary>
    /// Tries the move. If it fails, it steps back by the same direction from wherever
    /// MoveAOToPosition left the object; because height is recomputed, that lands on the original
    /// column. The transform only moves on success.
    /// </summary>
    public bool MoveActiveObject(Int3 direction)
    {
        if (activeObject == null) { return false; }

        if (MoveAOToPosition(activeObject.localPos + direction))
        {
            activeObject.transform.position = space[activeObject.localPos.x, activeObject.localPos.y, activeObject.localPos.z].transform.position;
            return true;
        }
        else
        {
            MoveAOToPosition(activeObject.localPos - direction);
        }

        return false;
    }

    /// <summary>
    /// Scans the floor columns, x outer and z inner, and reports whether p fits anywhere, using p's
    /// current bounds and rotation. A null p counts as fitting. This overwrites activeObject and
    /// then sets it to null, and leaves p.localPos at the last cell tried.
    /// </summary>
    public bool HasSpaceForPackable(Packable p)
    {
        if (p == null) { return true; }
        else { activeObject = p; }

        // Load in at any open position starting at 0,0 or minimum x,z
        Int3 enterPos = Int3.zero;
        bool foundPos = false;

        // A lambda is used so that a single return leaves both loops at the first fit.
        System.Action load = () =>
        {
            for (int x = 0; x < size.x; x++)
            {
                for (int z = 0; z < size.z; z++)
                {
                    enterPos = new Int3(x, 0, z);

                    if (MoveAOToPosition(enterPos))
                    {
                        enterPos = FirstAvailable(enterPos);
                        foundPos = true;
                        return;
                    }
                }
            }
            return;
        };

        load();
        activeObject = null;
        return foundPos;
    }

    /// <summary>
    /// Runs the same scan as HasSpaceForPackable. On a fit it snaps p to the cell, aligns it with
    /// the box and calls EnterBox, which resets its rotation and offset and remeasures its bounds.
    /// On failure, activeObject is left as p.
    /// </summary>
    public bool LoadPackable(Packable p)
    {
        if (p == null) { return true; }
        else { activeObject = p; }

        // Load in at any open position starting at 0,0 or minimum x,z
        Int3 enterPos = Int3.zero;
        bool foundPos = false;

        System.Action load = () => {
            for (int x = 0; x < size.x; x++)
            {
                for (int z = 0; z < size.z; z++)
                {
                    enterPos = new Int3(x, 0, z);

                    if (MoveAOToPosition(enterPos))
                    {
                        enterPos = FirstAvailable(enterPos);
                        foundPos = true;
                        return;
                    }
                }
            }
            return;
        };

        load();

        if(foundPos)
        {
            p.transform.position = space[enterPos.x, enterPos.y, enterPos.z].transform.position;
            p.transform.rotation = transform.rotation;
            p.EnterBox(this, enterPos);
            activeObject = p;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides every cell marker and disables its collider, then re-enables only the lowest free cell
    /// of each column. Mouse raycasts in box mode can then only hit spots where an object would
    /// rest. In a column whose layers 0 and 1 are taken, only y = 2 is shown; a full column shows
    /// nothing, because FirstAvailable returns y equal to the layer count.
    /// </summary>
    public void LoadLowestEdges()
    {
        // clears mouse colliders
        BoxPoint p;
        BoxPoint[,,] points = space;
        int maxX = points.GetLength(0);
        int maxY = points.GetLength(1);
        int maxZ = points.GetLength(2);
        for (int x = 0; x < maxX; x++)
        {
            for (int y = 0; y < maxY; y++)
            {
                for (int z = 0; z < maxZ; z++)
                {
                    p = points[x, y, z];
                    p.myCollider.enabled = false;
                    p.GetComponent<Renderer>().enabled = false;
                    
                }
            }
        }

        for (int x = 0; x < size.x; x++)
        {
            for(int z = 0; z < size.z; z++)
            {
                Int3 fa = FirstAvailable(x, z);
                if (fa.y < size.y)
                {
                    space[fa.x, fa.y, fa.z].myCollider.enabled = true;
                    space[fa.x, fa.y, fa.z].GetComponent<Renderer>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Each cell gets an empty parent at (x, y, z) * granularity in box-local space, with a
    /// debugCube instance at its origin scaled to one cell. With granularity 0.25, cell (2, 0, 1)
    /// sits at local (0.5, 0, 0.25). The debugCube prefab must carry a BoxPoint, a Collider and a
    /// Renderer, since those are fetched from it.
    /// </summary>
    public void Init()
    {
        closedMe.SetActive(false);
        granularity = Globals.granularity;
        taken = new bool[(int)size.x, (int)size.y, (int)size.z];
        space = new BoxPoint[(int)size.x, (int)size.y, (int)size.z];

        for(int x = 0; x < size.x; x++)
        {
            for(int y = 0; y < size.y; y++)
            {
                for(int z = 0; z < size.z; z++)
                {
                    GameObject obj = new GameObject();
                    obj.transform.SetParent(transform);
                    obj.transform.localPosition = new Vector3(x, y, z) * granularity;
                    GameObject o = Instantiate(debugCube, obj.transform);
                    o.transform.localScale = Vector3.one * granularity;
                    o.transform.localPosition = Vector3.zero;
                    o.transform.rotation = transform.rotation;
                    space[x, y, z] = o.GetComponent<BoxPoint>();
                    space[x, y, z].Init(new Int3(x, y, z));
                }
            }
        }



        // testRotations creation
        testRotations = new Quaternion[]
        {
            Quaternion.identity,
            Quaternion.FromToRotation(Vector3.left, Vector3.forward),
            Quaternion.FromToRotation(Vector3.left, Vector3.right),
            Quaternion.FromToRotation(Vector3.left, Vector3.back),
            Quaternion.FromToRotation(Vector3.up, Vector3.right),
            Quaternion.FromToRotation(Vector3.up, Vector3.left),
            Quaternion.FromToRotation(Vector3.up, Vector3.forward),
            Quaternion.FromToRotation(Vector3.up, Vector3.back)
        };

    }

    public void SetActiveObject(Packable pack) { activeObject = pack; }

    /// <summary>
    /// Only x and z matter here: the height is replaced by the column's first free layer. The
    /// object is moved even when the check fails, so callers must move it back or try another spot.
    /// </summary>
    bool MoveAOToPosition(Int3 position)
    {
        Int3 newPos = position;

        newPos = FirstAvailable(newPos);
        
        activeObject.MoveToPosition(newPos);

        return CheckObjectPlacement();
    }

    /// <summary>
    /// The first pass rejects any cell outside the grid on x or z, or below zero on any axis, which
    /// also keeps the second pass's indexing in range. The second pass rejects overlap with taken
    /// cells, clamping high cells to the top layer as placement does. An object may therefore rise
    /// above the box, but only over a free top cell.
    /// </summary>
    public bool CheckObjectPlacement()
    {
        Int3[] bounds = activeObject.LocalBounds();
        for (int i = 0; i < bounds.Length; i++)
        {
            if(bounds[i].x < 0 || bounds[i].y < 0 || bounds[i].z < 0) { return false; }
            if(bounds[i].x >= taken.GetLength(0) || bounds[i].z >= taken.GetLength(2)) { return false; }
        }
        for (int i = 0; i < bounds.Length; i++)
        {
            int y = bounds[i].y;
            if (y >= taken.GetLength(1))
            {
                y = taken.GetLength(1) - 1;
            }
            if (taken[bounds[i].x, y, bounds[i].z]) { return false; }            
        }

        return true;
    }

    // should be above empty space or top space, first open
    public Int3 FirstAvailable(Int3 pos)
    {
        return FirstAvailable(pos.x, pos.z);
    }

    /// <summary>
    /// Returns the lowest free layer of column (x, z). Both a full column and a column outside the
    /// grid return y equal to the layer count, which callers treat as no room. With 4 layers and
    /// layers 0 and 1 taken, the result is (x, 2, z).
    /// </summary>
    public Int3 FirstAvailable(int x, int z)
    {
        if (x >= taken.GetLength(0) ||
            z >= taken.GetLength(2) ||
            x < 0 || z < 0)
        {
            return new Int3(x, taken.GetLength(1), z);
        }

        for (int i = 0; i < taken.GetLength(1); i++)
        {
            if (!taken[x, i, z])
            {
                return new Int3(x, i, z);
            }
        }

        return new Int3(x, taken.GetLength(1), z);
    }
}
