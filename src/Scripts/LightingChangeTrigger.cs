/*
 * Trigger volume that hands its lighting targets to LightingChangeSystem when a collider enters
 * whose tag equals the system's activatorTag.
 */
using UnityEngine;

public class LightingChangeTrigger : MonoBehaviour
{

    public Light finalLight;
    public Color finalGradientSky, finalGradientEquator, finalGradientGround, finalSkyColor, finalFog;

    public float changeSpeedModifier = 1;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == LightingChangeSystem.LCS.activatorTag)
        {
            LightingChangeSystem.LCS.ChangeLights(this);
        }
        else
        {
            // Any other collider only logs a reminder to check the tag setting, and the lighting
            // stays unchanged.
            Debug.Log("Hey Carter, if you're seeing this message, check to make sure the Player's tag is the same as the activator tag (capitalization and everything) on the Lighting Change System Object.");
        }
    }
}
