/*
 * Releases the tape gun: clears the player's held item, disables its collider, and raises it by
 * speed units per second for as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TapeGunFloating : MonoBehaviour
{
    public float speed = 1;

    float timer = 20f;

    public void StartFloatAway()
    {
        StartCoroutine(FloatAway());
    }

    IEnumerator FloatAway()
    {
        GameManager.GAME.PLAYER.heldItem = null;
        GetComponent<Collider>().enabled = false;
        while (true) {
            timer -= Time.deltaTime;
            Vector3 newpos = transform.position;
            newpos.y += Time.deltaTime * speed;
            transform.position = newpos;
            yield return 0;
        }
    }

}
