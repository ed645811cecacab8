/*
 * Precomputes points on an axis-aligned box from its center and extents, and pairs each with the
 * direction toward the opposite point. Those pairs can be used as vectors or as rays for line
 * checks through the box.
 */
using UnityEngine;

public struct CubeData {

    public Vector3 center;
    public Vector3 extents;

    public Vector3 max;
    public Vector3 min;

    //cardinal directions corners
    public Vector3 xnn;
    public Vector3 xxn;
    public Vector3 nxx;
    public Vector3 xnx;

    public Vector3 nnx;
    public Vector3 nxn;

    //corner centers
    public Vector3 ncc;
    public Vector3 xcc;
    public Vector3 cnc;
    public Vector3 cxc;
    public Vector3 ccn;
    public Vector3 ccx;

    /// <summary>
    /// Example: center (0,0,0) with extents (1,2,3) gives max (1,2,3), min (-1,-2,-3) and xcc
    /// (1,0,0).
    /// </summary>
    public CubeData(Vector3 _center, Vector3 _extents)
    {
        center = _center;
        extents = _extents;

        max = center + extents;
        min = center - extents;

        xnn = new Vector3(max.x, min.y, min.z);
        xxn = new Vector3(max.x, max.y, min.z);
        nxx = new Vector3(min.x, max.y, max.z);
        xnx = new Vector3(max.x, min.y, max.z);
        nnx = new Vector3(min.x, min.y, max.z);
        nxn = new Vector3(min.x, max.y, min.z);

        ncc = new Vector3(min.x, center.y, center.z);
        xcc = new Vector3(max.x, center.y, center.z);

        cnc = new Vector3(center.x, min.y, center.z);
        cxc = new Vector3(center.x, max.y, center.z);

        ccn = new Vector3(center.x, center.y, min.z);
        ccx = new Vector3(center.x, center.y, max.z);
    }

    /// <summary>
    /// Returns 28 entries in origin-then-offset pairs: four space diagonals and three face-centre
    /// axes, each in both directions. The offset is the full span, so origin plus offset lands
    /// exactly on the opposite point; with the example above, max pairs with (-2,-4,-6).
    /// </summary>
    public Vector3[] CrossCheckVectors()
    {
        return new Vector3[]
        {
            max, min-max,
            min, max-min,
            
            xnx, nxn -xnx,
            nxn, xnx-nxn,

            nnx, xxn-nnx,
            xxn, nnx-xxn,

            xnn, nxx-xnn,
            nxx, xnn-nxx,

            ncc, xcc-ncc,
            xcc, ncc-xcc,

            cnc, cxc-cnc,
            cxc, cnc-cxc,

            ccn, ccx-ccn,
            ccx, ccn-ccx,
        };
    }

    /// <summary>
    /// Builds the same 14 origin and direction pairs as Rays. Unity's Ray normalizes the direction,
    /// so the span length is lost and must come from elsewhere when casting.
    /// </summary>
    public Ray[] CrossCheckRays()
    {

        Debug.Log(max + " " + min + " " + (max-min));
        Debug.Log(new Vector3(.1f, .1f, .1f).magnitude);
        return new Ray[]
        {
            new Ray(max,min - max), new Ray(min, max-min),
            
            new Ray(xnx , nxn -xnx), new Ray(nxn, xnx-nxn),

            new Ray(nnx, xxn-nnx), new Ray(xxn, nnx-xxn),

            new Ray(xnn, nxx-xnn), new Ray(nxx, xnn-nxx),

            new Ray(ncc, xcc-ncc), new Ray(xcc, ncc-xcc),

            new Ray(cnc, cxc-cnc), new Ray(cxc, cnc-cxc),

            new Ray(ccn, ccx-ccn), new Ray(ccx, ccn-ccx),
        };
    }
}
