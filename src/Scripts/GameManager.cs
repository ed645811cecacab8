/*
 * Exposes the scene's managers through the static GAME instance and counts the objects still to be
 * hauled away. The haul that brings the count to zero opens the door and sends the tape gun
 * floating.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager GAME;

    public UIManager UI;
    public BoxMode BOX;
    public Player PLAYER;
    public PackableManager PACKABLES;
    public PicturesManager PICTURES;

    public int numberOfHalledObjects = 0;

    // Start is called before the first frame update
    void Start()
    {
        // GAME is assigned in Start, so any script that reads it before this Start runs sees null.
        GAME = this;   
    }

    public void MoveObjectToHall()
    {
        // The counter must start at the number of haulable objects. Only a decrement that lands
        // exactly on 0 triggers the door and the tape gun.
        numberOfHalledObjects--;
        if(numberOfHalledObjects == 0)
        {
            FindObjectOfType<OpenDoor>().OpenUp();
            FindObjectOfType<TapeGunFloating>().StartFloatAway();
        }
    }
}
