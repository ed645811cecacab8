/*
 * Turns a mesh object into a Packable by approximating its volume with a grid of cubes.
 * RunCheckShape drives a fixed sequence. Init merges the mesh's children into one combined mesh
 * with a collider and records its bounds. ReadCheckShapeInstructions picks which shape test to
 * use, and BuildMaxArea fills the bounds with granularity-sized cubes. One of the two shape tests
 * then destroys the cubes that miss the mesh, and CreatePackable hands the survivors to a new
 * Packable. The steps share state through fields such as testBounds, testCubes, finalBounds and
 * packable, so each step depends on the ones before it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Globals
{
    /// <summary>
    /// Each RGB channel is drawn from 0.1 to 0.9, which keeps the colour away from pure black and
    /// pure white; alpha is always 1.
    /// </summary>
    public static Color RandomColor()
    {
        return new Color(Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f), 1);
    }
    /// <summary>
    /// Edge length of the cubes CheckShape uses to fill a mesh's bounds.
    /// </summary>
    public const float granularity = .22f;

    /// <summary>
    /// Returns the sign of Dot(Cross(fwd, targetDir), up). With fwd = forward, up = up and
    /// targetDir = right, Cross gives (0,1,0), so the result is 1. The mirrored side gives -1, and
    /// parallel vectors give 0.
    /// </summary>
    public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f)
        {
            return 1.0f;
        }
        else if (dir < 0.0f)
        {
            return -1.0f;
        }
        else
        {
            return 0.0f;
        }
    }

    public static string oggPlayerName = "Ogg Player";
    public static string tapeGunName = "Packing Tape";
}

public class CheckShape : MonoBehaviour
{
    float granularity;
    public GameObject testMesh;
    public GameObject testCubePrefab;
    List<GameObject> testCubes = new List<GameObject>();
    List<Transform> finalBounds = new List<Transform>();

    /// <summary>
    /// The lists are cleared first because the same component can process several meshes. Init must
    /// run before BuildMaxArea, because Init sets testBounds.
    /// </summary>
    public void RunCheckShape(GameObject mesh)
    {
        testMesh = mesh;
        testCubes.Clear();
        finalBounds.Clear();
        Init();
        ReadCheckShapeInstructions();
        BuildMaxArea();

        if (useOriginalTestShape) _TestShape();
        else TestShape();

        CreatePackable();
    }

    GameObject packable;
    Vector3 roundedMax;

    GameObject setDown;

    void Init()
    {
        granularity = Globals.granularity;

        packable = new GameObject(testMesh.gameObject.name);

        packable.layer = 8;

        orinalRot = testMesh.transform.rotation;
        originalPos = testMesh.transform.position;
        // Zeroing the pose before combining measures the combined mesh and testBounds in an
        // unrotated frame at the origin. CreatePackable later restores the saved pose onto the
        // packable.
        testMesh.transform.rotation = Quaternion.identity;
        testMesh.transform.position = Vector3.zero;


        // _TestShape keeps a cube only when its ray hits a collider with this tag, which is why
        // both objects carry it.
        testMesh.gameObject.tag = "TestMesh";
        packable.gameObject.tag = "TestMesh";

        MeshFilter[] meshFilters = testMesh.GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].mesh;
            // Each child's localToWorldMatrix bakes that child's offset into the combined mesh.
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
        }
        packable.gameObject.AddComponent<MeshFilter>().mesh = new Mesh();
        packable.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        packable.AddComponent<MeshCollider>().sharedMesh = packable.GetComponent<MeshFilter>().mesh;
        packable.AddComponent<MeshRenderer>();
        testBounds = packable.GetComponent<MeshRenderer>().bounds;

        setDown = new GameObject(packable.gameObject.name + " Set Down");
        // Marks the bottom centre of the combined bounds and is parented to the test mesh so it
        // moves with it.
        setDown.transform.position = new Vector3(testBounds.center.x, testBounds.min.y, testBounds.center.z);
        setDown.transform.SetParent(testMesh.transform);
    }

    bool useOriginalTestShape = false;
    CheckShapeInstructions CSI;

    void ReadCheckShapeInstructions()
    {
        useOriginalTestShape = false;
        CSI = testMesh.GetComponent<CheckShapeInstructions>();
        if (CSI == null)
        {
            return;
        }

        useOriginalTestShape = CSI.useOriginalShapeTest;
    }

    Bounds testBounds;

    GameObject maxAreaParent;

    Quaternion orinalRot;
    Vector3 originalPos;

    void BuildMaxArea()
    {

        Vector3 arrSize = testBounds.size;
        // Dividing by slightly less than granularity pushes exact fits just past a whole number.
        // For example, a size of 0.44 gives 0.44 / 0.2178 ≈ 2.02, so the loops below build 3 cubes
        // instead of 2.
        arrSize /= granularity * 0.99f;

        roundedMax = (Vector3)(Int3)arrSize;

        roundedMax *= granularity;

        maxAreaParent = new GameObject(testMesh.gameObject.name);
        maxAreaParent.transform.position = testBounds.min;
        // Shifts the grid back by half of how much roundedMax exceeds the bounds, which centres
        // the grid on the mesh.
        maxAreaParent.transform.position -= (roundedMax - testBounds.size) * 0.5f;

        // The loops run while the index is below a fractional count, so a count of 4.59 yields 5
        // cubes along that axis.
        for (int i = 0; i < arrSize.x; i++)
        {
            for (int j = 0; j < arrSize.y; j++)
            {
                for (int k = 0; k < arrSize.z; k++)
                {
                    GameObject go = Instantiate(testCubePrefab);
                    go.transform.SetParent(maxAreaParent.transform);
                    go.transform.position = testBounds.min + new Vector3(i, j, k) * granularity;
                    go.transform.position -= (roundedMax - testBounds.size) * 0.5f;
                    go.transform.localScale = Vector3.one * granularity;
                    testCubes.Add(go);
                }
            }
        }

        // Parenting the test mesh under the grid keeps the two together when the grid is later
        // parented to the packable.
        testMesh.transform.SetParent(maxAreaParent.transform);
    }

    /// <summary>
    /// Reads the CrossCheckVectors output as (origin, direction) pairs, using each direction's
    /// magnitude as the ray length. A single hit on a collider tagged TestMesh keeps the cube, and
    /// a trailing unpaired element is skipped.
    /// </summary>
    void _TestShape()
    {
        foreach(GameObject go in testCubes)
        {
            Bounds cubeBounds = go.GetComponent<Renderer>().bounds;

            CubeData testCube = new CubeData(cubeBounds.center, cubeBounds.extents);

            Vector3[] testVectors = testCube.CrossCheckVectors();
            RaycastHit hit;
            bool pass = false;
            for (int i = 0; i < testVectors.Length -1; i += 2)
            {
                if (Physics.Raycast(testVectors[i], testVectors[i + 1], out hit, testVectors[i + 1].magnitude))
                {
                    if (hit.collider.tag == "TestMesh")
                    {
                        pass = true;
                        break;
                    }
                }
            }

            if (!pass)
            {
                Destroy(go);
                continue;
            }
            else
            {
                finalBounds.Add(go.transform);
            }
        }
    }

    void TestShape()
    {
        foreach (GameObject go in testCubes)
        {
            Bounds cubeBounds = go.GetComponent<Renderer>().bounds;
                        
            // Keeps any cube whose box overlaps any collider on the default layers, not only the
            // test mesh.
            if (!Physics.CheckBox(cubeBounds.center, cubeBounds.extents))
            {
                Destroy(go);
                continue;
            }
            else
            {
                finalBounds.Add(go.transform);

            }
        }
    }

    /// <summary>
    /// At least one cube must survive, because finalBounds[0] throws on an empty list.
    /// </summary>
    void CreatePackable()
    {
        Packable p = packable.AddComponent<Packable>();
        p.boundObjects = finalBounds.ToArray();
        packable.transform.position = finalBounds[0].transform.position;
        maxAreaParent.transform.SetParent(packable.transform);
        packable.gameObject.tag = "Packable";
        packable.GetComponent<Renderer>().enabled = false;
        p.Init();

        Destroy(packable.GetComponent<MeshCollider>());
        // Replaces the test mesh collider with a box the size of the original bounds. The centre
        // offset is taken while the packable still has identity rotation, before the saved pose is
        // restored.
        BoxCollider bc = packable.AddComponent<BoxCollider>();
        bc.size = testBounds.size;
        bc.center = testBounds.center + (testMesh.transform.position - packable.transform.position);

        packable.transform.rotation = orinalRot;
        packable.transform.position = originalPos;

        // Moves the packable by the gap between its restored position and the resulting world
        // position of the test mesh.
        Vector3 originalPackablePos = packable.transform.position;
        Vector3 orginalTestMeshPos = testMesh.transform.position;
        packable.transform.position += originalPackablePos - orginalTestMeshPos;

        RaycastHit shelfHit;
       
        // The mask 1 << 11 limits this 100-unit downward ray to layer 11. A Surface found there
        // registers the packable.
        if (Physics.Raycast(packable.transform.position, Vector3.down, out shelfHit, 100f, 1 << 11))
        {
            Surface s = shelfHit.collider.GetComponent<Surface>();
            if (s != null)
            {
                s.AddStuff(packable.GetComponent<Packable>());
            }
        }

        packable.GetComponent<Packable>().setDownPositionObj = setDown.transform;
    }

}
