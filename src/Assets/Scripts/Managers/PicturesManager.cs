/*
 * Assigns pictures at random. Init gives each Packable in the scene its own texture from
 * allPictures, keyed by GameObject name. It then hands the leftover textures to each Credit in the
 * order they are found and shows a random leftover. The SetPicture overloads swap the displayed
 * texture directly or by packable name, and IterateThroughFinalPictures cycles through every
 * picture in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PicturesManager : MonoBehaviour
{
    public RawImage picturesUI;

    public Texture[] allPictures;
    Texture[] leftOverTextures;

    Dictionary<string, Texture> picDic;

    int finalPictureIndex = -1;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        List<Packable> pcks = new List<Packable>(FindObjectsOfType<Packable>());
        List<Texture> tex = new List<Texture>(allPictures);
        picDic = new Dictionary<string, Texture>();
        for (int i = 0; i < pcks.Count; i++)
        {
            // Removing each chosen texture keeps any two packables from sharing a picture.
            // allPictures therefore needs more entries than there are packables, and at least as
            // many as packables plus credits.
            int index = UnityEngine.Random.Range(0, tex.Count);
            // Dictionary.Add throws on a duplicate key, so every packable needs a unique
            // GameObject name.
            picDic.Add(pcks[i].gameObject.name, tex[index]);
            tex.RemoveAt(index);
        }

        Credit[] credits = FindObjectsOfType<Credit>();
        int j = 0;
        // Credit textures stay in tex, so the random picture shown below can be one a credit also
        // uses.
        foreach(Credit c in credits)
        {
            c.pic = tex[j];
            j++;
        }


        leftOverTextures = tex.ToArray();
        picturesUI.texture = leftOverTextures[UnityEngine.Random.Range(0,leftOverTextures.Length)];
    }

    public void SetPicture(Texture picture)
    {
        picturesUI.texture = picture;
    }

    public void SetPicture(string packableName)
    {
        picturesUI.texture = picDic[packableName];
    }

    public void IterateThroughFinalPictures()
    {
        // The index starts at -1 so the first call shows picture 0. With 3 pictures, successive
        // calls show 0, 1, 2, 0.
        finalPictureIndex++;

        if(finalPictureIndex >= allPictures.Length)
        {
            finalPictureIndex = 0;
        }

        picturesUI.texture = allPictures[finalPictureIndex];
    }
}
