/*
 * Each frame, casts a 4-unit ray forward from this object against layer 12. On a hit, it shows
 * that Credit's flavor text and, if the credit has a picture, shows that too. On a miss, it clears
 * the flavor text. Hit objects must carry a Credit.
 */
using UnityEngine;

public class CreditsLooker : MonoBehaviour
{
    int layermask = 1 << 12;

    private void Update()
    {

        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, 4, layermask))
        {
            Credit c = hit.collider.GetComponent<Credit>();

            GameManager.GAME.UI.SetFlavorText(c.flavor);
            if (c.pic != null)
            {
                GameManager.GAME.PICTURES.SetPicture(c.pic);
            }
        }
        else
        {
           GameManager.GAME.UI.SetFlavorText(string.Empty);
            
        }
        


    }
}
