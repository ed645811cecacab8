/*
 * Takes packables out of play. Each new donation is removed from the packable count, parented
 * under the bag and hidden. Once the donated count exceeds the threshold for the current size, the
 * bag's visible model steps to the next size. The method returns false only for null or the tape
 * gun.
 */
using System.Collections.Generic;
using UnityEngine;

public class DonateBag : MonoBehaviour
{
    public List<Packable> donatedObjects = new List<Packable>();
    public GameObject[] sizes;
    public int[] sizeValues;

    private int sizeIndex;

    public bool DonateObject(Packable p)
    {
        if (p == null || p.gameObject.name == Globals.tapeGunName) { return false; }

        if (!donatedObjects.Contains(p))
        {
            donatedObjects.Add(p);
            GameManager.GAME.PACKABLES.RemovePackable(p);

            Transform pTrans = p.transform;
            pTrans.parent = transform;
            pTrans.localPosition = Vector3.zero;

            p.gameObject.SetActive(false);

            // sizeValues[sizeIndex] is the count limit for the current model. With values {2, 5},
            // the third donation swaps sizes[0] for sizes[1]. The clamp keeps the index on the
            // last model, and sizeValues needs at least as many entries as sizes.
            if(donatedObjects.Count > sizeValues[sizeIndex])
            {
                sizes[sizeIndex].SetActive(false);
                sizeIndex++;
                sizeIndex = Mathf.Clamp(sizeIndex, 0, sizes.Length - 1);
                sizes[sizeIndex].SetActive(true);
            }
        }

        // These run even when the object was already donated.
        GameManager.GAME.UI.ClearFlavorText();
        SoundEffects.SE.PlaySoundEffect(SoundEffectTypes.Donate);
        return true;
    }
}
