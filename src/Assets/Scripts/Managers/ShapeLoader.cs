/*
 * On Start, runs the shape check on each listed object in order. Only after all of them have run
 * does it initialise the packable manager's counts.
 */
using UnityEngine;

public class ShapeLoader : MonoBehaviour
{
    public GameObject[] objectsToCheck;

    public CheckShape check;

    private void Start()
    {
        LoadAllShapes();
    }

    private void LoadAllShapes()
    {
        for(int i = 0; i < objectsToCheck.Length; i++)
        {
            check.RunCheckShape(objectsToCheck[i]);
        }

        GameManager.GAME.PACKABLES.Init();
    }
}
