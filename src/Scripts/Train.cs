/*
 * Ambient train pass that repeats forever. Each cycle resets the train to its start position and
 * waits a random time. It then plays the train sound on two sources and moves forward at a random
 * speed for runtime seconds while the body rocks.
 */
using System;
using System.Collections;
using UnityEngine;

public class Train : MonoBehaviour
{
    public float minWaitTime, MaxWaitTime;
    public float wobbleApmlitude, wobbleSpeed;

    public GameObject trainBod;

    public AudioSource audi, kitchenAudi;
    public AudioClip trainNoise;

    Quaternion originalRot;
    Vector3 originalPos;

    float counter;
    public float minSpeed = 10, maxSpeed = 20;
    public float runtime = 40;
    float speed;

    // Start is called before the first frame update
    void Start()
    {
        originalPos = transform.position;
        originalRot = trainBod.transform.rotation;
        StartCoroutine(RunTrain());
    }

    void Wobble()
    {
        Vector3 p = originalRot.eulerAngles;
        // Rocks around the stored rotation, so the z tilt stays within plus or minus
        // wobbleApmlitude degrees of it instead of drifting.
        p.z += wobbleApmlitude * Mathf.Sin(Time.time * wobbleSpeed);
        trainBod.transform.rotation = Quaternion.Euler(p);
    }
    System.Collections.IEnumerator RunTrain()
    {
        while(true)
        {

            float r = UnityEngine.Random.Range(minWaitTime, MaxWaitTime);
            // Snaps back to the start position at the beginning of every cycle, before the wait.
            transform.position = originalPos;
            counter = 0;
            speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
            yield return new WaitForSeconds(r);
            audi.PlayOneShot(trainNoise);
            kitchenAudi.PlayOneShot(trainNoise);
            while (counter < runtime)
            {

                counter += Time.deltaTime;
                // Translate works in local space by default, so the train moves along its own
                // forward axis.
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
                Wobble();
                yield return 0;
            }
        }

    }

}
