/*
 * On the first entry by a collider tagged Player, hides the listed objects one by one and starts a
 * lighting change that spans the same period.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StuffDissapearing : MonoBehaviour
{
    public LightingChangeEvent lights;
    public GameObject[] stuff;
    public float delay;
    bool cororan;

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (!cororan)
            {
                cororan = true;
                StartCoroutine(MakeGone());
                // The duration delay * count matches MakeGone. With delay 2 and three objects, the
                // objects vanish at 2, 4 and 6 seconds while the lights blend over 6 seconds.
                lights.ChangeLights(delay * stuff.Length);
            }
        }
    }
    IEnumerator MakeGone()
    {
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < stuff.Length; i++)
        {
            stuff[i].SetActive(false);
            yield return new WaitForSeconds(delay);
        }


    }
}
