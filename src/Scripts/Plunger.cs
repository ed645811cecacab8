using UnityEngine;

public class Plunger : Special
{
    public GameObject plungerStick;
    public GameObject plungerHead;
    public GameObject standInPlunger;
    public Transform plungerHeadSpot;
    

    public override bool Interact()
    {
        //move plunger
        GameObject g = plungerHead.GetComponentInParent<Packable>().gameObject;
        g.transform.position = plungerHeadSpot.position;
        g.transform.rotation = plungerHeadSpot.rotation;        
        standInPlunger.SetActive(false);

        //set plunger stick in hand
        if (GameManager.GAME.PLAYER.heldItem == null)
        {
            GameManager.GAME.PLAYER.HoldObject(plungerStick.GetComponentInParent<Packable>());
            gameObject.SetActive(false);
        }
        return true;
    }
}
