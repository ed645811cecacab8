using UnityEngine;

public class Player : MonoBehaviour
{
    //movement adjusters
	public WalkingController controller;
	
    //camera shenanigans
    public Transform myCamera;
    RaycastHit hit;
    public float sightRange = 3f;
    /// <summary>
    /// 256 is layer 8, 2048 is layer 11 and 8192 is layer 13. Looking overwrites this every frame.
    /// </summary>
    int layerMask = 2048+256;

    //item interaction
    public Packable heldItem;
    public Transform holdSpot;
    public GameObject lookedAt;
    GameObject setDownObject;
    
    //stops input while in box mode
    bool active = true;

    void Start()
    {
        //this is the empty surface that gets created where an item is put down, so
        //that it can be hauled (because otherwise the player is picking up a non-existant surface)
        setDownObject = new GameObject("Set Down");
        setDownObject.tag = "Surface";
    }

	void Update ()
    {
        if(!active)
            return;

        Looking();
	}



    void Looking()
    {
        // Surfaces (layer 11) are in the mask only while holding something, so an empty hand sees
        // through them.
        if (heldItem == null)
            layerMask = 256 + 8192;
        else
            layerMask = 256 + 2048 + 8192;
        
        //checking for the thing the player is looking at
        if (Physics.Raycast(myCamera.transform.position, myCamera.transform.forward * sightRange, out hit, sightRange,layerMask))
        {            
            //not looking at HallIts
            if (hit.collider.gameObject.layer == 13)
            {
                lookedAt = null;
            }

            //something to do with surface
            if(hit.collider.gameObject.layer == 11)
            {
                //if holding something, then the surface is used for putting that thing 'set down'
                if (heldItem != null)
                {
                    // The shared set-down object stands in for the spot on the surface so it can
                    // be targeted like any object.
                    setDownObject.transform.position = hit.point;
                    lookedAt = setDownObject;
                }
                else
                    lookedAt = null;
            }
            else
                lookedAt = hit.collider.gameObject;
        }
        else
        {
            lookedAt = null;
        }

        //doing things with the stuff you're looking at
        if (InputManager.INPUT.action)
        {
            if (lookedAt != null)
            {
                //checking for special objects
                Special s = lookedAt.GetComponent<Special>();
                if (s != null)
                {
                    // True consumes the action. False lets the tag checks below run on the same
                    // object.
                    if (s.Interact())
                        return;
                }

                //interacting with packable
                if (lookedAt.tag == "Packable")
                {
                    if (heldItem == null)
                        HoldObject(lookedAt.GetComponent<Packable>());
                    // This return also skips the put-down below, so looking at a packable never
                    // sets down the held item.
                    return;
                }

                //enter box mode
                if (lookedAt.tag == "Box")
                {
                    Box b = lookedAt.GetComponentInParent<Box>();
                    // The held-item null check must come first, since the name is read from it.
                    // The tape gun closes the box instead of entering box mode.
                    if (heldItem != null && heldItem.gameObject.name == Globals.tapeGunName)
                    {
                        b.CloseUpBox();
                        return;
                    }
                    else if (b.HasSpaceForPackable(heldItem))
                    {
                        //turn off player, turn on box stuff
                        myCamera.gameObject.SetActive(false);
                        controller.active = false;
                        // The held item goes to box mode and is cleared here. EnterPlayerMode
                        // hands one back.
                        GameManager.GAME.BOX.EnterBoxMode(b, heldItem,transform.position);
                        //will reactivate when exiting box mode
                        active = false;
                        heldItem = null;
                        GameManager.GAME.UI.SetLookingAt(null);
                        return;
                    }
                }

                //interact with donate bags
                if (lookedAt.tag == "Donate")
                {
                    // DonateObject receives heldItem even when it is null.
                    bool donated = lookedAt.GetComponentInParent<DonateBag>().DonateObject(heldItem);
                    if (donated)
                        heldItem = null;
                }
            }

            //put down something onto a surface, if that surface is being looked at
            if (heldItem != null && Physics.Raycast(myCamera.transform.position, myCamera.transform.forward * sightRange, out hit, sightRange))
            {
                if (hit.collider.gameObject.layer == 11)
                {
                    hit.collider.GetComponent<Surface>().AddStuff(heldItem);
                    heldItem.transform.SetParent(null);
                    Collider c = heldItem.GetComponent<Collider>();
                    // HoldObject disabled the collider. Enabling it lets the item be looked at and
                    // picked up again.
                    c.enabled = true;
                    heldItem.transform.position = hit.point;
                    // Adds pivot minus setDownPositionObj. If that marker sits 0.1 below the
                    // pivot, the pivot ends 0.1 above the hit point.
                    heldItem.transform.position += heldItem.transform.position - heldItem.setDownPositionObj.position;
                    heldItem = null;
                    GameManager.GAME.UI.ClearFlavorText();
                    SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.SetDown);
                }
            }
        }

        //UI stuff
        GameManager.GAME.UI.SetLookingAt(lookedAt);
    }

    //this prevents the player from losing an item if they exit the box
    public void ResetHeldItem()
    {
        // With nothing held there is nothing to move.
        if (heldItem == null)
            return;
        heldItem.transform.position = holdSpot.position;
        heldItem.transform.rotation = holdSpot.rotation;
    }



    //coming back from Box Mode
    public void EnterPlayerMode(Packable packable)
    {
        if(packable!=null)
        {
            // Layer 8 is in the player's look mask.
            packable.gameObject.layer = 8;
            HoldObject(packable);
        }
        //reactivate player things
        myCamera.gameObject.SetActive(true);
        controller.active = true;
        active = true;
    }


    //holding packables
    public void HoldObject(Packable packable)
    {
        // Callers check heldItem is null first. Otherwise the earlier item stays parented to
        // holdSpot with no reference to it.
        heldItem = packable;
        heldItem.transform.SetParent(holdSpot);
        // With its collider off, the held item takes no raycast hits.
        heldItem.GetComponent<Collider>().enabled = false;
        heldItem.transform.localPosition = Vector3.zero;
        heldItem.transform.localRotation = Quaternion.identity;
        heldItem.RemoveFromSurface();
        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.PickUp);
        GameManager.GAME.PICTURES.SetPicture(heldItem.gameObject.name);
        GameManager.GAME.UI.SetFlavorText(heldItem.flavor);
    }
}
