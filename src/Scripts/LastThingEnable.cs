/*
 * Makes the LastThing interactable only while something is inside this trigger. Its collider is
 * enabled on entry and disabled on exit.
 */
using UnityEngine;

public class LastThingEnable : MonoBehaviour
{
    public Collider lastThing;
    private void Start()
    {
        lastThing = FindObjectOfType<LastThing>().GetComponent<Collider>();
        lastThing.enabled = false;
    }

    /// <summary>
    /// Any collider counts, because there is no tag check.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        lastThing.enabled = true;
    }

    private void OnTriggerExit(Collider other)
    {
        lastThing.enabled = false;
    }
}
